/*
 * Keeps one instance of a rent-related holder alive across scene loads, destroying any later copy
 * in Awake. Awake and Start do not touch its rent fields, so their values depend on whoever sets
 * them.
 */
using UnityEngine;
using System;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using System.Collections.Generic;

public class MyGarageUpgradeManager : MonoBehaviour {

    public static MyGarageUpgradeManager instance;

    public CarInfoScript carOnRentInfo;
    public DateTime gameStartTime;

    bool isRentAvailablityChecked;
    public List<CarInfoScript> myCarOnRents;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // The duplicate is removed at once and returns before any further setup.
            DestroyImmediate(gameObject);
            return;
        }
    }
    // Use this for initialization
    public void Start()
    {

    }

}
