/*
 * Controls the player's 2D light cone. The angle in degrees becomes the light's range, and the
 * matching mask object is shown while the other three are hidden. UseAngle can change only what is
 * displayed and keep the stored Angle. ResumeAngle then eases the light back toward that stored
 * angle, one step per frame from Update. SetBlind hides every mask and disables the light.
 */
using DynamicLight2D;
using UnityEngine;

public class PlayerLightSector : MonoBehaviour
{
	public enum EAngle
	{
		Angle30 = 30,
		Angle60 = 60,
		Angle75 = 75,
		Angle90 = 90
	}

	/// <summary>
	/// This is the stored target angle. Enum values equal degrees, so they are cast straight to the
	/// light's range.
	/// </summary>
	public EAngle Angle = EAngle.Angle60;

    public DynamicLight TheLight;
    public DynamicLight TheBackLight;

    public Transform ShootAtPoint;
    public Transform BackShootAtPoint;

    public GameObject Angle30Mask;

    public GameObject Angle60Mask;

    public GameObject Angle75Mask;

    public GameObject Angle90Mask;

    private bool _isRunningResume;

    protected float _resumeLightSpeed = 1f;

    protected void Awake()
    {
        // This overwrites any Inspector value for TheLight with the DynamicLight on this same
        // object.
        TheLight = GetComponent<DynamicLight>();
    }

    public void SetBlind()
    {
        this.Angle30Mask.SetActive(false);
        this.Angle60Mask.SetActive(false);
        this.Angle75Mask.SetActive(false);
        this.Angle90Mask.SetActive(false);
        this.TheLight.enabled = false;
    }

    /// <summary>
    /// With realChange false, the light and masks change but Angle keeps its old value, so a later
    /// ResumeAngle returns to it.
    /// </summary>
    public void UseAngle(EAngle angle, bool realChange = true)
    {
        if (realChange)
        {
            this.Angle = angle;
        }

        this.TheLight.RangeAngle = (float)angle;
        if (angle == EAngle.Angle30)
        {
            this.Angle30Mask.SetActive(true);
            this.Angle60Mask.SetActive(false);
            this.Angle75Mask.SetActive(false);
            this.Angle90Mask.SetActive(false);
        }
        if (angle == EAngle.Angle60)
        {
            this.Angle30Mask.SetActive(false);
            this.Angle60Mask.SetActive(true);
            this.Angle75Mask.SetActive(false);
            this.Angle90Mask.SetActive(false);
        }
        if (angle == EAngle.Angle75)
        {
            this.Angle30Mask.SetActive(false);
            this.Angle60Mask.SetActive(false);
            this.Angle75Mask.SetActive(true);
            this.Angle90Mask.SetActive(false);
        }
        if (angle == EAngle.Angle90)
        {
            this.Angle30Mask.SetActive(false);
            this.Angle60Mask.SetActive(false);
            this.Angle75Mask.SetActive(false);
            this.Angle90Mask.SetActive(true);
        }
    }

    public void ResumeAngle(float speed = 1f)
    {
        this._resumeLightSpeed = speed;
        this._isRunningResume = true;
    }

    protected void CheckAndRunResume()
    {
        if (this._isRunningResume)
        {
            // The range moves by speed per frame toward Angle and snaps to it once within 0.1. For
            // example, with range 90, target 60 and speed 1, it steps down for 30 frames, then
            // snaps and stops.
            if (this.TheLight.RangeAngle - (int)this.Angle >= 0.1f)
            {
                this.TheLight.RangeAngle -= this._resumeLightSpeed;
            }
            else if (this.TheLight.RangeAngle - (int)this.Angle <= -0.1f)
            {
                this.TheLight.RangeAngle += this._resumeLightSpeed;
            }
            else
            {
                this.TheLight.RangeAngle = (int)this.Angle;
                this._isRunningResume = false;
            }
        }
    }

    protected void Update()
    {
        this.CheckAndRunResume();
    }
}
