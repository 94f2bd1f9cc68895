/*
 * Keeps the main camera at the position it had at Start: on each frame with no playing DOTween
 * tweens targeting the Camera component, the camera snaps back.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CameraResumer : MonoBehaviour
{
    protected float _goodX;
    protected float _goodY;
    protected float _goodZ;

    public void Start()
    {
        _goodX = Camera.main.transform.position.x; 
        _goodY = Camera.main.transform.position.y;
        _goodZ = Camera.main.transform.position.z;
    }
    void Update()
    {
        List<Tween> tweens = DOTween.TweensByTarget(Camera.main, true);
        // TweensByTarget gives null when nothing is playing, so a running shake is left alone.
        if (tweens == null)
        {
            Vector3 goodPos = new Vector3(_goodX, _goodY, _goodZ);
            if (Camera.main.transform.position != goodPos)
            {
                Camera.main.transform.position = goodPos;
            }
        }
    }
}
