/*
 * Turns a UI graphic into a hold-to-accelerate control. At Start it adds PointerDown and PointerUp
 * entries to the graphic's EventTrigger. These set and clear a flag that GetForwardGearStatus
 * reports to code that polls it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using System.Collections.Generic;

public class ForwardAcclerateWheel : MonoBehaviour
{

    public Graphic UI_Element;
    private bool acceleratorBeingHeld=false;
    void Start()
    {
        InitEventsSystem();
    }

    public bool GetForwardGearStatus()
    {
        return acceleratorBeingHeld;
    }
    void InitEventsSystem()
    {

        // An existing EventTrigger is reused and the new entries are appended, so triggers already
        // set on the graphic keep working. Start runs once, so the entries are added once per
        // component.
        EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = UI_Element.gameObject.AddComponent<EventTrigger>();
        }
        if (trigger.triggers == null)
        {
            trigger.triggers = new List<EventTrigger.Entry>();
        }

        EventTrigger.Entry EventTypeDown = new EventTrigger.Entry();
        EventTrigger.TriggerEvent eventForDown = new EventTrigger.TriggerEvent();

        UnityAction<BaseEventData> callbackForDown
            = new UnityAction<BaseEventData>(PressEvent);
        eventForDown.AddListener(callbackForDown);

        EventTypeDown.eventID = EventTriggerType.PointerDown;
        EventTypeDown.callback = eventForDown;

        trigger.triggers.Add(EventTypeDown);



        EventTrigger.Entry EventTypeUp = new EventTrigger.Entry();
        EventTrigger.TriggerEvent eventForUp = new EventTrigger.TriggerEvent();

        UnityAction<BaseEventData> callbackForUp
            = new UnityAction<BaseEventData>(ReleaseEvent);
        eventForUp.AddListener(callbackForUp);

        EventTypeUp.eventID = EventTriggerType.PointerUp;
        EventTypeUp.callback = eventForUp;
        trigger.triggers.Add(EventTypeUp);

    }

    public void PressEvent(BaseEventData eventData)
    {
        Vector2 touchPos = ((PointerEventData)eventData).position;
        // The flag stays true from press until PointerUp arrives.
        acceleratorBeingHeld = true;
    }


    public void ReleaseEvent(BaseEventData eventData)
    {
        acceleratorBeingHeld = false;
    }
}
