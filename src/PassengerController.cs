/*
 * Exposes the latest started instance through a static field.
 */
using UnityEngine;

public class PassengerController : MonoBehaviour
{

    public static PassengerController instance;

    void Start ()
    {
        instance = this;
    }
}
