using UnityEngine;

/// <summary>
/// One pip of a TwoStateItemCtrl row (HP, upgrade level, mission star), showing its on or off look.
/// </summary>
public class TwoStateItem : MonoBehaviour
{
    public GameObject OnGO;
    public GameObject OffGO;

    public enum EState
    {
        Off = 0,
        On = 1,
    }
    public EState State = EState.Off;

    public void SetState(EState s)
    {
        State = s;
        OnGO.SetActive(s == EState.On);
        OffGO.SetActive(s == EState.Off);
    }
}
