/*
 * The pause and resume buttons set or clear the static Game.isGamePause flag. The instance is
 * assigned in Start.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {

    public static PauseManager instance;

	void Start () 
    {
        instance = this;
	}

	void Update () {
	
	}

    public void PauseButtonClick()
    {
        Game.isGamePause = true;
    }

    public void ResumeButtonClick()
    {
        Game.isGamePause = false;
    }
}
