/*
 * Runs a score roulette. The shown award cycles through shuffled values every 0.05 s of unscaled
 * time until StopAndReceiveScore. That method draws the real award by weight, independent of what
 * was on screen, and adds it to the endless mode's runtime score.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreWheelArea : MonoBehaviour
{
    public Text TxtAwardDisp;

    public GameObject BtnStop;

    public GameObject BtnOk;

    private int[] _awards;

    private int[] _awardsWeight;

    private int[] _dispAwards;

    private int _dispIdx;

    private float _nextShowScore = -1f;

    public void StartRollScore()
    {
        this.gameObject.SetActive(true);

        _awards = new int[5];
        _awards[0] = 100;
        _awards[1] = 150;
        _awards[2] = 200;
        _awards[3] = 300;
        _awards[4] = 400;

        // The weights sum to 100, so 100 comes 18 percent of the time, 150 and 200 35 percent
        // each, 300 8 percent and 400 4 percent.
        _awardsWeight = new int[5];
        _awardsWeight[0] = 18;
        _awardsWeight[1] = 35;
        _awardsWeight[2] = 35;
        _awardsWeight[3] = 8;
        _awardsWeight[4] = 4;

        _dispAwards = new int[5];
        _dispAwards[0] = _awards[0];
        _dispAwards[1] = _awards[1];
        _dispAwards[2] = _awards[2];
        _dispAwards[3] = _awards[3];
        _dispAwards[4] = _awards[4];

        _dispIdx = 0;

        RandomUtil.Shuffle(_dispAwards);

        // This is an absolute unscaled time, so once the app has run past one second, Update
        // treats it as already due and rolls on the next frame.
        _nextShowScore = 1f;
        BtnStop.SetActive(true);
        BtnOk.SetActive(false);

        RollNext();
    }

    public void RollNext()
    {
        TxtAwardDisp.text = "+" + _dispAwards[_dispIdx];
        _dispIdx++;
        if(_dispIdx >= _dispAwards.Length)
        {
            _dispIdx = 0;
        }
    }

    public void StopAndReceiveScore()
    {
        // Setting -1 stops Update from rolling further, so the real award stays on screen.
        _nextShowScore = -1;

        int realAward = _awards[RandomUtil.RandomIdxUseWeight(_awardsWeight)];
        TxtAwardDisp.text = "+" + realAward;
        MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += realAward;

        BtnStop.SetActive(false);
        BtnOk.SetActive(true);
    }

    private void Update()
    {
        if (_nextShowScore > 0 && _nextShowScore <= Time.unscaledTime)
        {
            _nextShowScore = Time.unscaledTime + 0.05f;
            RollNext();
        }
    }

    public void CloseMe()
    {
        this.gameObject.SetActive(false);
    }
}
