/*
 * Tracks whether a UI element is currently held down, for use as a back-gear control read through
 * GetBackGearStatus. At Start it registers PointerDown and PointerUp entries on the element's
 * EventTrigger, adding the component or its entry list when absent. The two handlers set and clear
 * a single flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackAcclerateWheel : MonoBehaviour {

	public Graphic UI_Element;

	bool acceleratorBeingHeld = false;

	// Use this for initialization
	void Start()
	{
		InitEventsSystem();
	}

	public bool GetBackGearStatus()
	{
		// The flag is polled, not evented: it is true from press until release.
		return acceleratorBeingHeld;
	}

	void InitEventsSystem()
	{
		EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();
		if (trigger == null)
		{
			trigger = UI_Element.gameObject.AddComponent<EventTrigger>();
		}
		if (trigger.triggers == null)
		{
			trigger.triggers = new List<EventTrigger.Entry>();
		}
		EventTrigger.Entry entry = new EventTrigger.Entry();
		EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
		UnityEngine.Events.UnityAction<BaseEventData> functionCall = new UnityEngine.Events.UnityAction<BaseEventData>(PressEvent);
		callback.AddListener(functionCall);
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback = callback;
		// Entries are appended, so existing entries on the trigger are kept, and calling this
		// method twice would register each handler twice.
		trigger.triggers.Add(entry);

		entry = new EventTrigger.Entry();
		callback = new EventTrigger.TriggerEvent();
		functionCall = new UnityEngine.Events.UnityAction<BaseEventData>(ReleaseEvent);
		callback.AddListener(functionCall);
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback = callback;
		trigger.triggers.Add(entry);
	}

	public void PressEvent(BaseEventData eventData)
	{
		Vector2 p = ((PointerEventData)eventData).position;



		acceleratorBeingHeld = true;
	}

	public void ReleaseEvent(BaseEventData eventData)
	{

		acceleratorBeingHeld = false;

	}

}
