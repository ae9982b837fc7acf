/*
 * Switches between the car, wheel, decal and color upgrade panels as tabs. Each Enable method
 * shows one panel, hides the other three, and makes only that tab's button non-interactable, so
 * the open tab cannot be pressed again.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeOptionsPanelScript : MonoBehaviour
{
    public GameObject wheelPanel;
    public GameObject decalPanel;
    public GameObject colorPanel;
    public GameObject carPanel;
    public Button carUpgradeButton;
    public Button wheelUpgradeButton;
    public Button decalUpgradeButton;
    public Button colorUpgradeButton;

    private void OnEnable()
    {
        // The buttons start in the car-tab state; only the buttons are set here, not which panel
        // is active.
        carUpgradeButton.interactable = false;
        wheelUpgradeButton.interactable = true;
        decalUpgradeButton.interactable = true;
        colorUpgradeButton.interactable = true;
    }

    /// <summary>
    /// Each of the four Enable methods sets all four panels and all four buttons, so the result
    /// does not depend on which tab was open before.
    /// </summary>
    public void EnableUpgradeCarPanelButton()
    {

        carPanel.SetActive(true);
        wheelPanel.SetActive(false);
        decalPanel.SetActive(false);
        colorPanel.SetActive(false);
        carUpgradeButton.interactable = false;
        wheelUpgradeButton.interactable = true;
        decalUpgradeButton.interactable = true;
        colorUpgradeButton.interactable = true;
    }

    public void EnableUpgradeDecalPanelButton()
    {
        carPanel.SetActive(false);
        wheelPanel.SetActive(false);
        decalPanel.SetActive(true);
        colorPanel.SetActive(false);
        carUpgradeButton.interactable = true;
        wheelUpgradeButton.interactable = true;
        decalUpgradeButton.interactable = false;
        colorUpgradeButton.interactable = true;
    }
    public void EnableUpgradeColorPanelButton()
    {
        carPanel.SetActive(false);
        wheelPanel.SetActive(false);
        decalPanel.SetActive(false);
        colorPanel.SetActive(true);
        carUpgradeButton.interactable = true;
        wheelUpgradeButton.interactable = true;
        decalUpgradeButton.interactable = true;
        colorUpgradeButton.interactable = false;
    }
    public void EnableUpgradeWheelsPanelButton()
    {
        carPanel.SetActive(false);
        wheelPanel.SetActive(true);
        decalPanel.SetActive(false);
        colorPanel.SetActive(false);
        carUpgradeButton.interactable = true;
        wheelUpgradeButton.interactable = false;
        decalUpgradeButton.interactable = true;
        colorUpgradeButton.interactable = true;
    }

    void Start()
    {
    }
}
