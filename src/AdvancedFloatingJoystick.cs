using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Joystick whose base jumps to the touch point and returns to its start position after release.
/// </summary>
public class AdvancedFloatingJoystick : Joystick
{
    public Vector2 BGInitPosition;
    private Vector2 joystickCenter = Vector2.zero;

    private float doPointerUpAt = -1f;

    //************** Mono Life **************
    void Awake()
    {
        // we support change joystick bg pos
        GetInitBGPosition();
    }

    public void GetInitBGPosition()
    {
        // A zero value is taken as unset, so a start position exactly at the origin is read again
        // from the layout.
        if (BGInitPosition == Vector2.zero)
        {
            var rt = background.GetComponent<RectTransform>();
            if (rt != null)
            {
                BGInitPosition = rt.anchoredPosition;
            }
        }
    }

    public void OnEnable()
    {
        ResetToInitPosition();
    }

    public void ResetToInitPosition()
    {
        // reset back
        var rt = background.GetComponent<RectTransform>();
        if (rt != null)
        {
            rt.anchoredPosition = BGInitPosition;
        }
    }

    //************** override **************
    public override void OnDrag(PointerEventData eventData)
    {
        // if drag, stop shaking back
        doPointerUpAt = -1f;

        // Clearing the pending release runs before the control check, so a disabled drag still
        // keeps the stick from resetting.
        if (IsCtrlAble == false) return;
        Vector2 direction = eventData.position - joystickCenter;
        // The offset is scaled by the base radius; a 200-wide base and a 50-unit offset give
        // magnitude 0.5, and anything past 100 is capped at 1.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
        // The light sector faces the stick: it points along its local up, so up is 0 and right -90.
        GamePlayCtrl.Instance.LightSector.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(-inputVector.x, inputVector.y) * Mathf.Rad2Deg);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A new touch within 0.3 s of release is treated as a drag from the old center, so the
        // base does not move.
        if (doPointerUpAt > 0f)
        {
            // run drag method
            OnDrag(eventData);
            return;
        }

        doPointerUpAt = -1f;

        if (IsCtrlAble == false) return;

        // touch position as the base point
        // set background to touch pos
        background.gameObject.SetActive(true);
        background.transform.position = eventData.position;
        
        // reset stick
        handle.anchoredPosition = Vector2.zero;
        
        // get the new base point
        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // The stick does not reset at once; Update does it after 0.3 s of unscaled time, so this
        // works while paused.
        doPointerUpAt = Time.unscaledTime + 0.3f;
    }

    public void Update()
    {
        // delay joystick back to center
        if (doPointerUpAt > 0f && doPointerUpAt < Time.unscaledTime)
        {
            doPointerUpAt = -1f;

            inputVector = Vector2.zero;
            handle.anchoredPosition = Vector2.zero;

            // base back to init pos
            ResetToInitPosition();
        }
    }
}
