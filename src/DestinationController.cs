/*
 * Picks random destination points for the scene, reached through the static instance set in Awake.
 */
using UnityEngine;

public class DestinationController : MonoBehaviour
{
    public GameObject[] destination;
    public static DestinationController instance;
    float MIN_DISTANCE = 20f;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// With no transform, or a destroyed one, any point may be returned. Otherwise it keeps drawing
    /// until a point lies at least 20 units away, so at least one such point must exist.
    /// </summary>
    public Transform GetDestination(Transform exceptthis)
    {

        if (!exceptthis)
        {
            return destination[UnityEngine.Random.Range(0, destination.Length)].transform;
        }
        Transform temp_destination = destination[UnityEngine.Random.Range(0, destination.Length)].transform;
        
        while (Vector3.Distance(temp_destination.position, exceptthis.position) < MIN_DISTANCE)
        {
            temp_destination = destination[UnityEngine.Random.Range(0, destination.Length)].transform;
        }
        Game.Logging(temp_destination.gameObject.name);
        return temp_destination;
    }
}
