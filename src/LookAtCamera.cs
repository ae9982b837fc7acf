/*
 * Turns this object every frame to face destinationTransform, set by SetDesitnation or in the
 * Inspector.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    public Transform destinationTransform;
    private float thresholdDistance=2.0f;
	void Start () {
		
	}

    public void SetDesitnation(Transform destination)
    {

        destinationTransform = destination;
        Game.Logging("Destination" + destination);

    }

	// Update is called once per frame
	void Update () {

       
        // Unity's object-to-bool check is false when the transform is unset or destroyed, so
        // nothing turns then.
        if (destinationTransform)
            {
              float distance = Vector3.Distance(destinationTransform.position, transform.position);
            
                transform.LookAt(destinationTransform);
            }

        
    }
}
