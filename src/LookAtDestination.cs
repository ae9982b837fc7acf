/*
 * Keeps this object turned toward a destination and shows a pointer only while the destination is
 * more than thresholdDistance away.
 */
using UnityEngine;

public class LookAtDestination : MonoBehaviour
{
    public Transform destinationTransform;
    public GameObject navigationPointer;


    bool isNavigating;
    float thresholdDistance = 5f;
    // Use this for initialization
    void Start ()
    {
        
    }
    public void SetDesitnation(Transform destination)
    {
        this.isNavigating = true;
        this.destinationTransform = destination;
        this.navigationPointer.SetActive(true);
        Game.Logging("Destination" + destination);
    }
    public void StopNavigator()
    {
        isNavigating = false;
        this.navigationPointer.SetActive(false);
    }
    void Update()
    {
        if (this.destinationTransform)
        {
            float curDistance = Vector3.Distance(destinationTransform.position, this.transform.position);
            transform.LookAt(destinationTransform);

            // Within 5 units the pointer is hidden once; beyond 5 units it comes back, because the
            // destination is kept after StopNavigator.
            if (curDistance <= thresholdDistance && isNavigating == true)
            {
                this.StopNavigator();
            }
            else if (curDistance > thresholdDistance)
            {
                this.isNavigating = true;
                this.navigationPointer.SetActive(true);
            }

        }
    }
	
}
