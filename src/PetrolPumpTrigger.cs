using UnityEngine;
using GameSparks.Core;

public class PetrolPumpTrigger : MonoBehaviour 
{
	public GameObject petrolpumpButton;

    int Counter = 0;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	void OnTriggerEnter (Collider other) 
	{
        Counter++;
        if (Counter == 4 && !Game.removeAds)
        {
            
            Counter = 0;
        }
		// Only the taxi shows the button, and only once until Game.isMoving is cleared.
		if(other.name.Contains("MyTaxi") && !Game.isMoving)
        {
            petrolpumpButton.SetActive(true);
            Game.isMoving = true;
          
        }
	}
	void OnTriggerExit(Collider other)
	{
		// Only the taxi leaving hides the button; it waits at the pump until the popup clears Game.isMoving.
		if(other.name.Contains("MyTaxi"))
		{
			petrolpumpButton.SetActive(false);
		}
	}

}
