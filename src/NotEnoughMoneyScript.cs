using UnityEngine;

/// <summary>
/// The "not enough money" panel. The scene holds it active so Awake records the instance, then
/// hides it; callers show it and tell it which screen opened it.
/// </summary>
public class NotEnoughMoneyScript : MonoBehaviour {

    public static NotEnoughMoneyScript instance;

    private GameObject referenceOfPreviousScreen;
    private bool isPreviousScreenHidden;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Remembers the screen that opened the panel, hiding it while the panel shows if asked.
    /// </summary>
    public void SetStack(GameObject referenceOfScreenOpenThisScreen, bool hidePreviousScreen)
    {
        gameObject.SetActive(true);
        referenceOfPreviousScreen = referenceOfScreenOpenThisScreen;
        isPreviousScreenHidden = hidePreviousScreen && referenceOfScreenOpenThisScreen != null;
        if (isPreviousScreenHidden)
        {
            referenceOfPreviousScreen.SetActive(false);
        }
    }

    public void SetStack()
    {
        SetStack(null, false);
    }

    public void WatchAd()
    {
        AdsManager.instance.ShowAd();
    }

    /// <summary>
    /// Called by AdsManager when an ad has finished: the panel closes.
    /// </summary>
    public void AdsCallBack()
    {
        ClosePanel();
    }

    public void ClosePanel()
    {
        if (isPreviousScreenHidden && referenceOfPreviousScreen != null)
        {
            referenceOfPreviousScreen.SetActive(true);
        }
        referenceOfPreviousScreen = null;
        isPreviousScreenHidden = false;
        gameObject.SetActive(false);
    }
}
