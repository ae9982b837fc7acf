// Stand-in for the on-screen steering wheel asset: pointer drags turn it, releasing springs it back to centre.
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;
    public float wheelReleasedSpeed = 350f;

    private float wheelAngle;
    private bool wheelBeingHeld;

    void Start()
    {
        EventTrigger trigger = GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        AddEntry(trigger, EventTriggerType.PointerDown, PressEvent);
        AddEntry(trigger, EventTriggerType.Drag, DragEvent);
        AddEntry(trigger, EventTriggerType.PointerUp, ReleaseEvent);
    }

    private static void AddEntry(EventTrigger trigger, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(action);
        trigger.triggers.Add(entry);
    }

    public void PressEvent(BaseEventData eventData)
    {
        wheelBeingHeld = true;
    }

    // A drag to the right turns the wheel clockwise (positive), by one degree per unit of horizontal movement.
    public void DragEvent(BaseEventData eventData)
    {
        PointerEventData pointerData = (PointerEventData)eventData;
        wheelAngle = Mathf.Clamp(wheelAngle + pointerData.delta.x, -maximumSteeringAngle, maximumSteeringAngle);
        ShowAngle();
    }

    public void ReleaseEvent(BaseEventData eventData)
    {
        wheelBeingHeld = false;
    }

    void Update()
    {
        if (!wheelBeingHeld && wheelAngle != 0f)
        {
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0f, wheelReleasedSpeed * Time.deltaTime);
            ShowAngle();
        }
    }

    private void ShowAngle()
    {
        transform.localRotation = Quaternion.Euler(0f, 0f, -wheelAngle);
    }

    public float GetClampedValue()
    {
        return wheelAngle / maximumSteeringAngle;
    }
}
