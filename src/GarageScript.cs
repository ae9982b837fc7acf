using UnityEngine;
using UnityEngine.UI;
using Pathfinding;
/// <summary>
/// Holds no state and its Start does nothing.
/// </summary>
public class GarageScript : MonoBehaviour {
 
	// Use this for initialization
	void Start () {
	
	}
	
}
