/*
 * Drives the circle-run attack. StartAct slides the body from StartY to EndY, starts repeating
 * camera shakes and step sounds, clones a spawner and picks a random spin direction. StopAct
 * slides it back and removes the spawner.
 */
using UnityEngine;

using DG.Tweening;

public class BossLizardCircleRun : MonoBehaviour {
	public GameObject DispObj;
	public GameObject SpawnerTemplate;
	public Rotater Rt;
	public string SEOnAct;

	public float CameraShakeDuration = 1;
	public float CameraShakeStrenth = 0.6f;
	public float StepSoundPlayInterval = 0.3f;
	public float StartY = -7.0f;
	public float EndY = -0.85f;
	public float GoNearDuration = 2.0f;

	protected GameObject _cloneSpawner;
	protected Tweener _cameraShake;

	public void Awake() {
		// The template stays inactive, so only the clone made in StartAct runs.
		SpawnerTemplate.SetActive(false);
	}

	public void StartAct() {
		Debug.Log("BossLizardCircleRun StartAct");
		DispObj.transform.localPosition = new Vector3(DispObj.transform.localPosition.x, this.StartY, DispObj.transform.localPosition.z);
		this.DispObj.transform.DOLocalMoveY(this.EndY, this.GoNearDuration);
		// Repeating every shake duration plus 0.1s keeps shakes from overlapping.
		InvokeRepeating("DoCameraShake", 0, CameraShakeDuration + 0.1f);
		InvokeRepeating("PlayStepSound", 0, StepSoundPlayInterval);
		_cloneSpawner = Instantiate(SpawnerTemplate, this.transform);
		_cloneSpawner.SetActive(true);
		if (RandomUtil.RandomIdx(2) == 0) {
			// The direction is random on each run; the sign of Speed and the mirrored x scale
			// always match.
			Rt.Speed = -1*Mathf.Abs(Rt.Speed);
			this.transform.localScale = new Vector3(-1, 1, 1);
		} else {
			Rt.Speed = Mathf.Abs(Rt.Speed);
			this.transform.localScale = new Vector3(1, 1, 1);
		}
		if (!string.IsNullOrEmpty(SEOnAct)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SEOnAct);
		}
	}
	public void DoCameraShake() {
		this._cameraShake = Camera.main.DOShakePosition(CameraShakeDuration, CameraShakeStrenth, 10, 90, true);
	}
	public void PlayStepSound() {
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BigSteps");
	}
	public void StopAct() {
		// 將相機位置拉回，避免 camera shake 沒跑完
		Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
		if (this._cameraShake != null) {
			this._cameraShake.Complete();
		}
		// The repeating invokes are cancelled only when this retreat tween ends, so shakes and
		// steps continue while the body withdraws.
		this.DispObj.transform.DOLocalMoveY(this.StartY, this.GoNearDuration).OnComplete(()=>{
			CancelInvoke();
		});
		Destroy(this._cloneSpawner);
	}
}
