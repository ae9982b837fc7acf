// Stand-in for the Android plug-in's local notifications (SA.Android.App): scheduled requests are recorded.
using System;
using System.Collections.Generic;

namespace SA.Android.App
{
    public class AN_NotificationCompat
    {
        public class Builder
        {
            public string ContentTitle { get; private set; }
            public string ContentText { get; private set; }

            public void SetContentTitle(string title)
            {
                ContentTitle = title;
            }

            public void SetContentText(string text)
            {
                ContentText = text;
            }
        }
    }

    public class AN_AlarmNotificationTrigger
    {
        public TimeSpan Delay { get; private set; }

        public void SetDate(TimeSpan delay)
        {
            Delay = delay;
        }
    }

    public class AN_NotificationRequest
    {
        public AN_NotificationRequest(int identifier, AN_NotificationCompat.Builder content, AN_AlarmNotificationTrigger trigger)
        {
            Identifier = identifier;
            Content = content;
            Trigger = trigger;
        }

        public int Identifier { get; private set; }
        public AN_NotificationCompat.Builder Content { get; private set; }
        public AN_AlarmNotificationTrigger Trigger { get; private set; }
    }

    public static class AN_NotificationManager
    {
        // Every request scheduled, in order.
        public static readonly List<AN_NotificationRequest> StandInScheduled = new List<AN_NotificationRequest>();

        /// <summary>
        /// Nothing reaches the system here, and no notification is ever shown to the player. The
        /// plug-in would set an alarm that shows the notification after the delay.
        /// </summary>
        public static void Schedule(AN_NotificationRequest request)
        {
            StandInScheduled.Add(request);
            UnityEngine.Host.Print("notifications", "scheduled " + request.Identifier + " \"" + request.Content.ContentTitle + "\" \""
                + request.Content.ContentText + "\" in " + request.Trigger.Delay + " (at " + DateTime.Now.Add(request.Trigger.Delay).ToString("yyyy-MM-dd HH:mm") + ")");
        }
    }
}
