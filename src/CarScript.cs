/*
 * Records which detector zones of the vehicle are touching another car, as CollisionDetector
 * reports entries and exits.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarScript : TrafficSystemVehicle {

	private List<CollisionDetectorType> currentCollisionStatus = new List<CollisionDetectorType>();
	// Use this for initialization
	void Start () {
		
	}

	public void OnCollisionOccur(CollisionDetectorType collisionFrom){
		currentCollisionStatus.Add (collisionFrom);
	}

	public void OnCollsionEnd(CollisionDetectorType collisionFrom){
		currentCollisionStatus.Remove (collisionFrom);
	}
}
