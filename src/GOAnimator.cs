/*
 * Flip-book over child objects. Frames is filled from FrameParent's children unless it was
 * assigned, and each step activates one frame and deactivates the rest.
 */
using UnityEngine;

/// <summary>
/// 易用的透明度动画
/// </summary>
public class GOAnimator : MonoBehaviour
{
    public Transform FrameParent;

    public GameObject[] Frames;
    public int CurrIdx = 0;

    void Start()
    {
        if (FrameParent == null)
        {
            FrameParent = transform;
        }

        if (Frames == null||Frames.Length==0)
        {
            Frames = new GameObject[FrameParent.childCount];
            for (int i = 0; i < FrameParent.childCount; i++)
            {
                Frames[i] = FrameParent.GetChild(i).gameObject;
            }
        }
    }

    void Update()
    {

    }

    public void GoNextFrame() {
        for (int i = 0; i < Frames.Length; i++)
        {
            if (i == CurrIdx)
            {
                Frames[i].SetActive(true);
            }
            else
            {

                Frames[i].SetActive(false);
            }
        }

        // CurrIdx now names the next frame to show: with 3 frames and CurrIdx 2, frame 2 shows and
        // CurrIdx wraps to 0.
        CurrIdx++;
        if (CurrIdx >= Frames.Length)
        {
            CurrIdx = 0;
        }
    }

    public void GoFrame(int idx) {
        // Shows frame idx at once and leaves idx + 1, wrapped, as the next frame.
        CurrIdx = idx;
        GoNextFrame();
    }
}
