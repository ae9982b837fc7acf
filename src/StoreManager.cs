/*
 * Keeps a single StoreManager alive across scene loads. Any later copy destroys itself in Start.
 */
using UnityEngine;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class StoreManager : MonoBehaviour {


    public static StoreManager instance;

    InsuranceDetails insuraceDetails;

   public void Start()
    {
        // Because this check runs in Start, a duplicate is removed only when its own Start runs,
        // after the Awake calls in its scene.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
    }



           
}
