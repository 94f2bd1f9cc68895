// Stand-in for the Joystick Pack base class Joystick, with the game's own IsCtrlAble flag added to it.
// Pointer events reach it from the host or a test.
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float handleLimit = 1f;
    public RectTransform background;
    public RectTransform handle;

    // Added by the game: false ignores the player's touches.
    public bool IsCtrlAble = true;

    protected Vector2 inputVector = Vector2.zero;

    public virtual void OnDrag(PointerEventData eventData) { }

    public virtual void OnPointerDown(PointerEventData eventData) { }

    public virtual void OnPointerUp(PointerEventData eventData) { }

    // Keeps the input inside the unit circle.
    protected void ClampJoystick()
    {
        if (inputVector.magnitude > 1f) inputVector = inputVector.normalized;
    }
}
