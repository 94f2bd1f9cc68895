/*
 * Drives a Movement and a Rotater together. Awake records their starting speeds. SetMoveSpeedMulti
 * scales both from those saved values, so multipliers never compound. StartMove and StopMove
 * switch both on and off, and MakeDifference is passed on to the rotater.
 */
using UnityEngine;

public class LinarMovement : MonoBehaviour, IBodyMovement, IDifferentiation
{
	public Movement Mov;
    public Rotater LRotater;

	/// <summary>
	/// Baselines are read once in Awake. If a component is missing then, its baseline stays 0.
	/// </summary>
	private float _initMovVelocity = 0f;
	private float _initRotaterSpeed = 0f;
	public float MoveMultiTimes = 1;
    void Awake()
    {
        if(Mov == null)
        {
            Mov = GetComponent<Movement>();
        }
        if(LRotater == null)
        {
            LRotater = GetComponent<Rotater>();
        }
		if(Mov != null)
        {
			_initMovVelocity = Mov.VelocityValue;
        }
		if(LRotater != null)
        {
			_initRotaterSpeed = LRotater.Speed;
        }
    }

    public void SetMoveSpeedMulti(float multi)
    {
		MoveMultiTimes = multi;
        if(Mov != null)
        {
			// Scaling starts from the baseline, not the current value. A start of 2 with
			// multiplier 1.5 gives 3, and a later 0.5 gives 1, not 1.5.
			Mov.VelocityValue = _initMovVelocity * multi;
        }
		if(LRotater != null)
        {
			LRotater.Speed = _initRotaterSpeed * multi;
        }
    }
	public float GetMoveSpeedMulti()
    {
		return MoveMultiTimes;
    }
    public void StartMove()
    {
        if(Mov != null)
        {
            Mov.Runable = true;
        }
        if(LRotater != null)
        {
            LRotater.StartRotate();
        }
    }
    public void StopMove()
    {
		if(Mov != null)
        {
			Mov.Runable = false;
        }
		if(LRotater != null)
        {
			LRotater.StopRotate();
        }
    }

	public void SetDiffParam(float param) { }
	public float GetDiffParam(){ return 1;}
	public void MakeDifference()
    {
        if(LRotater != null)
        {
            LRotater.MakeDifference();
        }
	}
}
