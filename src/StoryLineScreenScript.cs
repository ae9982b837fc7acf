/*
 * Steps the player through story images with a counter. Next advances the image and, on reaching
 * the third, opens the invitation garage; enabling the screen again after that shows the main menu
 * and the drive button.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryLineScreenScript : MonoBehaviour {
    public static StoryLineScreenScript instance;
    public GameObject mainMenuScreen;
    
    public Sprite[] storySprite;
    public Image imageSprite;

    int counter;

    public GameObject[] storyLineButton;
    public GameObject invitationGarage;
    public GameObject gameplayPanel;
    public GameObject storyLinePanel;
    public GameObject mainMenuButton;
    public GameObject driveButton;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        storyLineButton[1].SetActive(false);
    }
    /// <summary>
    /// storySprite needs at least three entries, because counter reaches 2 here.
    /// </summary>
    public void NextButtonStoryLine()
    {
        counter++;
        imageSprite.sprite = storySprite[counter];

        if (counter == 1)
        {
            storyLineButton[1].SetActive(true);
        }
        if (counter == 2)
        {
            mainMenuScreen.SetActive(false);
            invitationGarage.SetActive(true);
            storyLineButton[0].SetActive(false);
            Game.Logging("I am here 1");
            storyLinePanel.SetActive(false);
        }
        
    }

    void OnEnable()
    {
        if(counter == 2)
        {
            mainMenuScreen.SetActive(true);
            driveButton.SetActive(true);
            storyLineButton[0].SetActive(false);
            storyLineButton[1].SetActive(false);
        }
        else if(counter<2)
        {
            driveButton.SetActive(false);
            storyLineButton[1].SetActive(false);

        }
        
    }

    /// <summary>
    /// Stepping back onto image 1 sets counter back to 2 and reopens the invitation garage;
    /// reaching 0 hides the second story button.
    /// </summary>
    public void PreviousButtonStoryLine() {

        counter--;
        imageSprite.sprite = storySprite[counter];
        
        if (counter== 1)
        {
            counter = 2;
            invitationGarage.SetActive(true);
            Game.Logging("I am here 2");
            storyLinePanel.SetActive(false);
        }
        if (counter==0)
        {
            storyLineButton[1].SetActive(false);

        }
    }
    public void Drive()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

}
