/*
 * Floats a bubble up one unit while fading it, then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBubble : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
		
	}

    internal void LeaveBalloon(float delay)
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("y", 1.0f, "delay", delay, "time",  2f, "easetype", "linear", "oncomplete", "OnCompletedOfTween",
                                                                                       "oncompletetarget", this.gameObject));
        // The 1.9 s fade ends before the 2 s move, so the bubble is gone from view before Destroy.
        iTween.FadeTo(this.gameObject, iTween.Hash("a", 0, "delay", delay, "time",  1.9f, "easetype", "linear"));
    }
    public void OnCompletedOfTween()
    {
        Destroy(this.gameObject);
    }

     
}
