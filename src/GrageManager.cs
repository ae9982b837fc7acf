/*
 * Switches the garage, payment and store panels on button presses. When the payment panel opens,
 * it shows one of two buttons based on the player's balance.
 */
using UnityEngine;

public class GrageManager : MonoBehaviour
{
    public GameObject GaragePanelPopup, StorePanelPopup, ModeofPaymentPanel;
    public GameObject[] buttonActiveandDeactive;

    void Start()
    {

    }
    private void Update()
    {

    }
    /// <summary>
    /// Replaces the garage popup with the payment panel. A balance below 10 shows element 0 and
    /// hides element 1; otherwise the reverse. For example, a balance of 7 shows element 0, and 10
    /// shows element 1. The array needs at least two entries.
    /// </summary>
    public void PayButtonGrage()
    {
        ModeofPaymentPanel.SetActive(true);
        GaragePanelPopup.SetActive(false);

        if (UserDetails.instance.Balance < 10)
        {
            buttonActiveandDeactive[0].SetActive(true);
            buttonActiveandDeactive[1].SetActive(false);
        }
        else
        {
            buttonActiveandDeactive[1].SetActive(true);
            buttonActiveandDeactive[0].SetActive(false);
        }

    }
    /// <summary>
    /// Moves from the payment panel to the store panel, leaving the garage popup as PayButtonGrage
    /// left it.
    /// </summary>
    public void ButtonStoreClcik()
    {
          ModeofPaymentPanel.SetActive(false);
         StorePanelPopup.SetActive(true);
    }
}
