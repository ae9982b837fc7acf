/*
 * A trigger zone on a vehicle that tracks overlapping colliders whose tag contains "Car" and
 * passes each enter and exit to CarScript. It reports the vehicle free to move only while no such
 * collider remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    public List<Collider> myCollisions;
    public CollisionDetectorType myType;

    public CarScript carScript;
    // Use this for initialization
    void Start()
    {
        myCollisions = new List<Collider>();
    }

    public bool IsEligibleToMove()
    {
        if (myCollisions.Count == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Contains("Car"))
        {
            Game.Logging("Taxi hit Car " + myType);
            carScript.OnCollisionOccur(myType);
            // The list holds each collider once, although CarScript is told about every enter.
            if (!myCollisions.Contains(other))
            {
                myCollisions.Add(other);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Contains("Car"))
        {
            carScript.OnCollsionEnd(myType);
            if (myCollisions.Contains(other))
            {
                myCollisions.Remove(other);
            }
        }
    }
}
