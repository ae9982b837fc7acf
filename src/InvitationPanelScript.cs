using UnityEngine;

/// <summary>
/// instance stays null until this object's Start has run.
/// </summary>
public class InvitationPanelScript : MonoBehaviour
{
    public static InvitationPanelScript instance;
    // Use this for initialization
    void Start ()
    {
        instance = this;
	}

}
