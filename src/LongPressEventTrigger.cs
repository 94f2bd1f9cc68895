/*
 * Turns pointer input into three events. Once a press has lasted past durationThreshold,
 * OnLongPressStart fires once and OnLongPressDuration fires that frame and every later frame while
 * held. OnLongPressEnd fires on release or exit. Entering the element counts as pressing it, so
 * sliding onto it starts a hold.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class LongPressEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler {

    private bool isPointerDown;

    private bool longPressTriggered;

    private float timePressStarted;

    public float durationThreshold = 0.01f;

    public UnityEvent OnLongPressStart = new UnityEvent();
    public UnityEvent OnLongPressDuration = new UnityEvent();
    public  UnityEvent OnLongPressEnd = new UnityEvent();

    private void Update()
    {
        if (isPointerDown)
        {
            if (!longPressTriggered)
            {
                // Uses scaled Time.time, so at a time scale of 0 the threshold is never crossed
                // and no start event fires.
                if (Time.time - timePressStarted > this.durationThreshold)
                {
                    longPressTriggered = true;
                    
                    OnLongPressStart.Invoke();
                    OnLongPressDuration.Invoke();
                }
            }
            else
            {
                OnLongPressDuration.Invoke();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        OnLongPressEnd.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
        OnLongPressEnd.Invoke();
    }
}
