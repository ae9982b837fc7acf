/*
 * Schedules an Android local notification one day ahead, titled and worded with the stored user
 * name followed by a randomly chosen message.
 */
using UnityEngine;
using SA.Android.App;
public class LocalPushNotificationManager : MonoBehaviour
{   
    public static LocalPushNotificationManager instance;
    string username;
    string[] messages = {" passengers's waiting for you.", " buy more cars & up them on rent to increase your turnover", " upgrade cars to increase the fair" };
    // Use this for initialization
    void Start ()
    {
        instance = this;

	}
    /// <summary>
    /// The name is stored before scheduling, because SetNotification puts it in front of the
    /// message text.
    /// </summary>
    public void ResetNotification(string name)
    {
        username = name;
        Game.Logging("Notification set");
        SetNotification();
    }
    public void SetNotification()
    {


        // Random.Range with integers excludes the upper bound, so the index stays within messages.
        int index = UnityEngine.Random.Range(0, messages.Length);       
        AN_NotificationCompat.Builder b = new AN_NotificationCompat.Builder();
        b.SetContentText(username + (messages[index]));
        b.SetContentTitle("Taxi!!! Taxi!!!");
        AN_AlarmNotificationTrigger t = new AN_AlarmNotificationTrigger();     
        // 86400 seconds is 24 hours.
        t.SetDate(System.TimeSpan.FromSeconds(86400d));//1 day      
        int notificationId = 1;
        AN_NotificationRequest request = new AN_NotificationRequest(notificationId, b, t);
        AN_NotificationManager.Schedule(request);
        ShowTips();
    }
    public void ShowTips()
    {
        int index = UnityEngine.Random.Range(0, Game.tips.Length);
        if (username == null)
            return;
        string tipss = Game.tips[index];
        string fstChar = tipss.Substring(0, 1).ToLowerInvariant();
        tipss = tipss.Remove(0, 1);
        tipss = tipss.Insert(0, fstChar);
    }

}
