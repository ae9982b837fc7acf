// Stand-in for the Android plug-in's Google Play services check and Google sign-in (SA.Android.GMS.Common, .Auth, .Drive).
using System;
using SA.Foundation.Templates;

namespace SA.Android.GMS.Common
{
    public static class AN_ConnectionResult
    {
        public const int SUCCESS = 0;
    }

    public static class AN_GoogleApiAvailability
    {
        // Play services are present on the stand-in device.
        public static int IsGooglePlayServicesAvailable()
        {
            return AN_ConnectionResult.SUCCESS;
        }

        public static void MakeGooglePlayServicesAvailable(Action<SA_Result> callback)
        {
            callback(new SA_Result());
        }
    }
}

namespace SA.Android.GMS.Drive
{
    public static class AN_Drive
    {
        public const string SCOPE_APPFOLDER = "https://www.googleapis.com/auth/drive.appdata";
    }
}

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInAccount
    {
        private readonly string id;

        public AN_GoogleSignInAccount(string id)
        {
            this.id = id;
        }

        public string GetId()
        {
            return id;
        }
    }

    public class AN_GoogleSignInOptions
    {
        public static readonly AN_GoogleSignInOptions DEFAULT_GAMES_SIGN_IN = new AN_GoogleSignInOptions();

        public class Builder
        {
            public Builder(AN_GoogleSignInOptions options)
            {
            }

            public void RequestId()
            {
            }

            public void RequestEmail()
            {
            }

            public void RequestProfile()
            {
            }

            public void RequestScope(string scope)
            {
            }

            /// <summary>
            /// The requested id, email, profile and scopes are dropped, a blank options object is
            /// returned, and GetClient ignores its options too. In the plug-in these options decide
            /// what sign-in asks for.
            /// </summary>
            public AN_GoogleSignInOptions Build()
            {
                return new AN_GoogleSignInOptions();
            }
        }
    }

    public class AN_GoogleSignInResult : SA_Result
    {
        public AN_GoogleSignInResult(AN_GoogleSignInAccount account)
        {
            Account = account;
        }

        public AN_GoogleSignInAccount Account { get; private set; }
        public int StatusCode
        {
            get { return IsSucceeded ? 0 : Error.Code; }
        }
    }

    public class AN_GoogleSignInClient
    {
        // The user picks the device's account, or "player" when the device has none; it is kept as the last account.
        public void SignIn(Action<AN_GoogleSignInResult> callback)
        {
            if (string.IsNullOrEmpty(AN_GoogleSignIn.StandInAccount))
            {
                AN_GoogleSignIn.StandInAccount = "player";
            }
            callback(new AN_GoogleSignInResult(new AN_GoogleSignInAccount(AN_GoogleSignIn.StandInAccount)));
        }

        public void SignOut(Action callback)
        {
            AN_GoogleSignIn.StandInAccount = string.Empty;
            callback();
        }
    }

    public static class AN_GoogleSignIn
    {
        // The account signed in on the device (TAXI_PLAY_ACCOUNT); empty = none. Sign-in sets it, sign-out clears it.
        public static string StandInAccount { get; set; } = Environment.GetEnvironmentVariable("TAXI_PLAY_ACCOUNT") ?? string.Empty;

        public static AN_GoogleSignInAccount GetLastSignedInAccount()
        {
            return string.IsNullOrEmpty(StandInAccount) ? null : new AN_GoogleSignInAccount(StandInAccount);
        }

        public static AN_GoogleSignInClient GetClient(AN_GoogleSignInOptions options)
        {
            return new AN_GoogleSignInClient();
        }
    }
}
