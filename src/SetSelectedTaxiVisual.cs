using UnityEngine;

/// <summary>
/// Has no behaviour; Unity still calls its empty Update each frame.
/// </summary>
public class SetSelectedTaxiVisual : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
}
