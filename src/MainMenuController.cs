/*
 * Handles the main-menu buttons. Play loads scene 1 when the player has a car chosen to drive and
 * otherwise opens the story panel, while other buttons open the settings or store panels.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class MainMenuController : MonoBehaviour {

    public GameObject storyLinePanel, mainMenuPanel, mainMenuButton, gameplayPanel, settingPanel,storePanel;
    public GameObject loadingScreenPanel;
    
    void Start () {

    }

    public void PlayButton()
    {
        // An empty Car_id_select_to_drive means no car has been picked yet, so the story panel is
        // shown instead of starting the game.
        if (UserDetails.instance.Car_id_select_to_drive != string.Empty)
        {
            loadingScreenPanel.SetActive(true);
            Application.LoadLevel(1);

          
        }
        else
        {
            storyLinePanel.SetActive (true);
        }
    
    }


    public void GameContinueButton()
    {
        // Loads scene 1 directly, without checking for a chosen car or showing the loading panel.
        Application.LoadLevel(1);
       
    }

    public void SettingButtonClick()
    {
        settingPanel.SetActive(true);
    }

    public void StoreButtonClcik()
    {
        storePanel.SetActive(true);
    }

	public void ShowAchievments()
	{
	}

}
