/*
 * Child enemy that walks down until its local Y reaches StartFlyY, then switches once to flying at
 * FlySpeedMulti speed with a hiss; while walking, it plays a step sound at most once every
 * StepSoundInterval seconds.
 */
using UnityEngine;


public class EnemyDemonVChild : Enemy
{
    public enum EAction
    {
        Walk        = 0,
        Fly 		= 1,        
    }  
		
	public EAction Action;
		
	public float StartFlyY          = 1.8f;
	public float FlySpeedMulti      = 7.0f;
	
    public string SoundStep         = string.Empty;
    public string SoundFlyHiss      = string.Empty;
    public float  StepSoundInterval = 0.25f;
    protected float _nextPlayStepSoundTime;

    protected override void OtherInUpdate()
	{
		// The switch can happen only once, since Action leaves Walk and nothing here sets it back.
		if (transform.localPosition.y <= StartFlyY && Action == EAction.Walk)
		{
			Action  = EAction.Fly;
			SAnimator.PlayAnimByName("Fly");
			BodyMovement.SetMoveSpeedMulti(FlySpeedMulti);
            
            if (string.IsNullOrEmpty(SoundFlyHiss) == false)
            {
                 MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundFlyHiss);
            }			
		}
        else
        if (Action == EAction.Walk && Time.time >= _nextPlayStepSoundTime)
        {
            // _nextPlayStepSoundTime starts at 0, so the first walking frame plays a step; with
            // 0.25 the next step follows a quarter second later.
            _nextPlayStepSoundTime = Time.time + StepSoundInterval;
            if (string.IsNullOrEmpty(SoundStep) == false)
            {
                 MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundStep);
            }              
        }
	}	
}
