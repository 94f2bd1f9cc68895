/*
 * Each frame, every body segment is pulled toward the ToFollowPoint of the segment before it,
 * keeping the z of the first part, and turns toward that segment's rotation.
 */
using System.Collections.Generic;
using UnityEngine;


public class SnakeMovement : MonoBehaviour
{
    public List<SnakeBodyPart> BodyParts = new List<SnakeBodyPart>(); 
    public float MinDistance = 0.1f;
    private float _dis;

    private Transform _currBodyPart;
    private Transform _prevBodyPart;

    public float Speed = 8f;
    public float RotationSpeed = 70;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        BodyFollow();
    }

    public void BodyFollow()
    {
        float sp = Speed;
        // Starts at 1 because the first part is not moved here and leads the chain.
        for (int i = 1; i < BodyParts.Count; i++)
        {
            _currBodyPart = BodyParts[i].transform;
            _prevBodyPart = BodyParts[i - 1].transform;
            _dis = Vector3.Distance(BodyParts[i - 1].ToFollowPoint.position, _currBodyPart.position);
            Vector3 newpos = BodyParts[i - 1].ToFollowPoint.position;
            newpos.z = BodyParts[0].transform.position.z;
            // The step grows with the gap: at 60 fps, a gap of 0.1 and Speed 8 give about 0.13.
            // The cap of 0.5 keeps a segment from covering more than half the gap in one frame.
            float skew = Time.deltaTime * _dis / MinDistance * sp;
            if (skew > 0.5f)
            {
                skew = 0.5f;
            }
            _currBodyPart.position = Vector3.Slerp(_currBodyPart.position, newpos, skew);
            _currBodyPart.rotation = Quaternion.Slerp(_currBodyPart.rotation, _prevBodyPart.rotation, skew);
        }
    }
}
