// Stand-in for the Android plug-in's Play Games clients, intents and proxy activity (SA.Android.GMS.Games, SA.Android.App, SA.Android.Content).
using System;
using System.Collections.Generic;
using SA.Android.App;
using SA.Android.Content;
using SA.Android.GMS.Auth;
using SA.Foundation.Templates;

namespace SA.Android.Content
{
    public class AN_Intent
    {
        public AN_Intent(string action)
        {
            Action = action;
        }

        public string Action { get; private set; }
    }
}

namespace SA.Android.App
{
    public class AN_IntentResult : SA_Result
    {
        public AN_IntentResult(AN_Intent intent)
        {
            Intent = intent;
        }

        public AN_IntentResult(SA_Error error) : base(error)
        {
        }

        public AN_Intent Intent { get; private set; }
    }

    public class AN_ActivityResult
    {
    }

    public class AN_ProxyActivity
    {
        // The action of every intent opened, in order ("achievements", "leaderboards").
        public static readonly List<string> StandInOpened = new List<string>();

        // The screen opens and the player closes it at once; the result comes back to the callback.
        public void StartActivityForResult(AN_Intent intent, Action<AN_ActivityResult> callback)
        {
            StandInOpened.Add(intent.Action);
            UnityEngine.Host.Print("google play", intent.Action + " screen opened");
            callback(new AN_ActivityResult());
        }

        /// <summary>
        /// This does nothing here; in the plug-in it closes the proxy activity.
        /// </summary>
        public void Finish()
        {
        }
    }
}

namespace SA.Android.GMS.Games
{
    public static class AN_Games
    {
        // What reached Play Games while an account was signed in.
        public static readonly List<string> StandInUnlocked = new List<string>();
        public static readonly List<(string Id, int Steps)> StandInIncrements = new List<(string Id, int Steps)>();
        public static readonly List<(string LeaderboardId, long Score, string Tag)> StandInScores = new List<(string LeaderboardId, long Score, string Tag)>();

        public static AN_LeaderboardsClient GetLeaderboardsClient()
        {
            return new AN_LeaderboardsClient();
        }

        public static AN_AchievementsClient GetAchievementsClient()
        {
            return new AN_AchievementsClient();
        }

        internal static bool SignedIn
        {
            get { return AN_GoogleSignIn.GetLastSignedInAccount() != null; }
        }

        internal static AN_IntentResult IntentFor(string action)
        {
            return SignedIn ? new AN_IntentResult(new AN_Intent(action)) : new AN_IntentResult(new SA_Error(4, "SIGN_IN_REQUIRED"));
        }
    }

    public class AN_LeaderboardsClient
    {
        /// <summary>
        /// The callback gets the intent before this method returns, whereas the plug-in answers
        /// once Play Games replies.
        /// </summary>
        public void GetAllLeaderboardsIntent(Action<AN_IntentResult> callback)
        {
            callback(AN_Games.IntentFor("leaderboards"));
        }

        public void SubmitScore(string leaderboardId, long score, string scoreTag)
        {
            if (AN_Games.SignedIn)
            {
                AN_Games.StandInScores.Add((leaderboardId, score, scoreTag));
                UnityEngine.Host.Print("google play", "score " + score + " submitted to " + leaderboardId);
            }
        }
    }

    public class AN_AchievementsClient
    {
        public void GetAchievementsIntent(Action<AN_IntentResult> callback)
        {
            callback(AN_Games.IntentFor("achievements"));
        }

        public void Unlock(string achievementId)
        {
            if (AN_Games.SignedIn)
            {
                AN_Games.StandInUnlocked.Add(achievementId);
                UnityEngine.Host.Print("google play", "achievement " + achievementId + " unlocked");
            }
        }

        public void Increment(string achievementId, int numSteps)
        {
            if (AN_Games.SignedIn)
            {
                AN_Games.StandInIncrements.Add((achievementId, numSteps));
                UnityEngine.Host.Print("google play", "achievement " + achievementId + " incremented by " + numSteps);
            }
        }
    }
}
