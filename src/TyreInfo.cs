/*
 * Attaches a single TyreID value to a game object as a component.
 */
using UnityEngine;

public class TyreInfo : MonoBehaviour
{
    public TyreID myTyreID;
}
