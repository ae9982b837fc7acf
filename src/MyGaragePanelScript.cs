/*
 * Unpauses the game when the garage panel is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGaragePanelScript : MonoBehaviour
{

    void Start()
    {

    }

    public void Close()
    {
        Game.Logging("I am called");
        Game.isGamePause = false;
    }
}
