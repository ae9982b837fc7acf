/*
 * Shows the auto-repair button when the player's taxi enters this trigger and hides it when the
 * taxi exits. Game.isMoving gates showing the button.
 */
using UnityEngine;

public class AutoRepairTrigger : MonoBehaviour {

	public GameObject autoRepairButton;
    int Counter;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
        Counter=Counter+1;

        if(Counter==4){
            if(!Game.removeAds){
                Counter = 0;
            }
          
        }

        if (other.name.Contains("MyTaxi"))
        {
            // Game.isMoving stays true until another script clears it, such as the popup's close
            // handler. Re-entering the trigger meanwhile does nothing.
            if (!Game.isMoving){
                autoRepairButton.SetActive(true);
                Game.isMoving = true;
            }
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.name.Contains("MyTaxi"))
		{
			autoRepairButton.SetActive(false);
		}
	}
}
