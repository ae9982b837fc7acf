using UnityEngine;

public class DestinationMarker : MonoBehaviour
{
	private Transform myTransform;
	public GameObject mapItem;
	public MeshRenderer meshrender;
    public PedestrianNode[] dropPoint;
    private PedestrianNode newCurrentNode;

	void Awake ()
	{

	}
	void Start ()
	{
		myTransform = transform;
	}

	internal void EnableVisual ()
	{
		mapItem.SetActive (true);
		meshrender.enabled = true;
	}

	internal void DisableVisual ()
	{
		mapItem.SetActive (false);
		meshrender.enabled = false;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains ("MyTaxi")) {

             // Integer Random.Range excludes the maximum, so any drop point can be picked. With
             // none, the node picked earlier, or null, is passed on.
             if (dropPoint.Length > 0) {
                newCurrentNode = dropPoint[Random.Range(0, dropPoint.Length)];
            }

            TaxiCarScript.instance.OnReachingDestination (myTransform, newCurrentNode);
			DisableVisual ();
		}
	}
}
