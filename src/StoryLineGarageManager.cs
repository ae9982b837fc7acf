/*
 * Shows the cars of invited friends as a rentable garage on the story path. Start schedules
 * LoadingData, which polls once a second until the invite manager's list exists, then fills the
 * base garage or shows the mandatory-invite panel. Each car on display gets its owner's name and
 * photo. Taking the keys marks the car rented, adds it to the player's garage and returns to the
 * story panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StoryLineGarageManager : GarageManager
{
    public Image photo;
    public Text nameText;
    public GameObject storyLinePanel;

    FBInviteDetailsManager fbInviteDetailsManager;
    public GameObject mandatoryInviteInfoPanel;

   
    public StoryLineGarageManager()
    {
    }
    public void Start()
    {
        if (UserDetails.instance.FbInviteDetailsManager != null)
        {
            fbInviteDetailsManager = UserDetails.instance.FbInviteDetailsManager;
            // The invite data may not be ready yet, so loading starts one second later.
            Invoke("LoadingData", 1);
        }
    }
    void LoadingData()
    {
        if (fbInviteDetailsManager == null)
        {
            Game.Logging("Loading ......");
            return;
        }
        
        // Clears any pending call so each round schedules at most one retry.
        CancelInvoke("LoadingData");
        
        
        if (fbInviteDetailsManager.InvitiList == null)
        {
            Invoke("LoadingData", 1);
            return;
        }
        if (fbInviteDetailsManager.InvitiList != null && fbInviteDetailsManager.InvitiCarList.Count > 0)
        {

            if (fbInviteDetailsManager.InvitiCarList == null && !fbInviteDetailsManager.IsFinalized)
            {
                Invoke("LoadingData", 1);
                return;
            }
            InitGarage(fbInviteDetailsManager.InvitiCarList);
            }
        else
        {
            // With no invited cars, the mandatory-invite panel appears only when UserDetails flags
            // invites as mandatory with the value 1.
            if (UserDetails.instance.Show_invites_mandatory == 1)
            {
            mandatoryInviteInfoPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the first car after the base builds the list; LoadingData passes only lists with at
    /// least one car.
    /// </summary>
    public override void InitGarage(List<CarInfoScript> carDetails)
    {
        base.InitGarage(carDetails);
        UpdateDetails(0);
    }

    public override void UpdateDetails(int i)
    {
        Game.Logging("StoryLineGarageManger base calling");
        base.UpdateDetails(i);
        Game.Logging("StoryLineGarageManger base called");

        // Owner ids containing BOT are shown as JACK with the car's own photo. A friend needs a
        // loaded photo in FBData; otherwise the name and photo stay as they were.
        if(carsInGarage[i].Owner_id.Contains("BOT"))
        {
            nameText.text = "JACK";
            photo.sprite = carsInGarage[i].Photo;
        }
        else if (FBData.instance.GetPhoto(carsInGarage[i].Owner_id) != null)
        {
              string friendFBid = carsInGarage[i].Owner_id;
              photo.sprite = FBData.instance.GetPhoto(friendFBid);
              nameText.text = FBData.instance.GetName(friendFBid);
        }
           
    }

    public override void NextButtonClicked()
    {
        Game.Logging("Next Button Clicked");
        base.NextButtonClicked();
    }

    public override void PreviousButtonClicked()
    {
        Game.Logging("Previous Button Clicked");
        base.PreviousButtonClicked();
    }

    /// <summary>
    /// After the base handling, the current car is marked engaged, selected for driving, saved to
    /// the server as a rented car and added to the player's garage, and then control returns to the
    /// story panel.
    /// </summary>
    public override void TakeKeys()
    {
        base.TakeKeys();
        UpdateCarAvailablityToEngaged();
        Game.Logging("StoryLine Garage");
        MyGarageManager.instance.UpdateSelectCarToDrive(carsInGarage[currentIndex]);
        MyGarageManager.instance.UpdateCarOnServer(carsInGarage[currentIndex], "RENTED_CAR_SPECIFICATION_SET");
        MyGarageManager.instance.AddCarToMyGarage(carsInGarage[currentIndex]);
        storyLinePanel.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void UpdateCarAvailablityToEngaged()
    {
        MyGarageManager.instance.UpdateCARS_ON_RENT(carsInGarage[currentIndex].Car_id, 0, 0, 0);
    }

}
