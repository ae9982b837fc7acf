/*
 * Keeps two control-type toggles in sync with Game.currentControlType. The setting is reloaded on
 * each enable and, after the first Start, pushed to the toggles; a delayed invoke then applies the
 * matching control, which shows or hides the steering wheel and saves the setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using AppAdvisory.Ads;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using Facebook.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Advertisements;

public class SettingPanelPopUp : MonoBehaviour
{
    public Toggle screenTouch_Toggle;
    public Toggle acceleration_Toggle;
    /// <summary>
    /// Stays false until Start, so the first OnEnable, which Unity runs before Start, leaves the
    /// refresh to Start.
    /// </summary>
    bool isStart = false;
    void Start()
    {
        isStart = true;
        UpdateSetting();
    }
    private void OnEnable()
    {
       Game.LoadControlSetting();
       if(isStart == true) UpdateSetting();
       
    }
    void UpdateSetting()
    {
        Game.Logging("value of currentControlTupe: " + Game.currentControlType);

        if (Game.currentControlType == ControlType.Accelerometer)
        {
            Invoke("AccelerationTouchClicked",0.1f);
            acceleration_Toggle.isOn = true;
            screenTouch_Toggle.isOn = false;
        }
        else if (Game.currentControlType == ControlType.TouchBase)
        {
            screenTouch_Toggle.isOn = true;
            acceleration_Toggle.isOn = false;
            Invoke("ScreenTouchClicked", 0.1f);
        }
    }
    public void ScreenTouchClicked()
    {
        Game.Logging("Set1");
        // Cancels any pending delayed apply so a queued switch to the other control cannot
        // override this choice.
        CancelInvoke();
        Game.currentControlType = ControlType.TouchBase;   
        if(GameUIController.instance != null) GameUIController.instance.steeringWeel.SetActive(true);
        Game.SaveControlSetting();
    }

    public void AccelerationTouchClicked()
    {
        
        CancelInvoke();
        Game.currentControlType = ControlType.Accelerometer;
        if(GameUIController.instance != null) GameUIController.instance.steeringWeel.SetActive(false);
        Game.SaveControlSetting();

    }
}
