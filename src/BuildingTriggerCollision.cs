using UnityEngine;

public class BuildingTriggerCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerStay(Collider other)
    {
        if (other.name.Contains("MyTaxi"))
        {
            // Speed is zeroed once, until other code clears isBuildingCollider again.
            if (!Game.isBuildingCollider)
            {

                Game.isBuildingCollider = true;
                TaxiCarScript.instance.speed = 0.0f;
                
                        
            }
        }
    }
}
