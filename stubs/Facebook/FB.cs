// Stand-in for the Facebook sign-in service (Facebook.Unity): the user, name and picked friends come from settings.
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId, List<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    class Result : ILoginResult, IAppRequestResult, IGraphResult, IShareResult
    {
        // A result of the given JSON object, or an error text.
        public Result(Dictionary<string, object> answer, string error = null)
        {
            answer = answer ?? new Dictionary<string, object> { { "error", error } };
            Error = error;
            ResultDictionary = answer;
            RawResult = Json.Serialize(answer);
            Cancelled = answer.ContainsKey("cancelled");
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }
    }

    public static class FB
    {
        // Settings: the signed-in user (none = every login is cancelled), the first name, the friends picked in request dialogs.
        public static string StandInUserId { get; set; } = Environment.GetEnvironmentVariable("TAXI_FB_USER");

        public static string StandInFirstName { get; set; } = Environment.GetEnvironmentVariable("TAXI_FB_NAME");

        public static List<string> StandInFriends { get; set; } = Split(Environment.GetEnvironmentVariable("TAXI_FB_FRIENDS"));

        // Records: each feed post as "link | name | caption | description", each app request made.
        public static List<string> StandInPosts { get; } = new List<string>();

        public static List<(string Message, string To, string Data)> StandInRequests { get; } = new List<(string Message, string To, string Data)>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        static List<string> Split(string text)
        {
            List<string> list = new List<string>();
            foreach (string part in (text ?? "").Split(','))
            {
                if (part.Trim() != "")
                {
                    list.Add(part.Trim());
                }
            }
            return list;
        }

        // Forgets login and records; the settings stay.
        public static void StandInReset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
            StandInPosts.Clear();
            StandInRequests.Clear();
        }

        /// <summary>
        /// This stub sets IsInitialized and runs onInitComplete at once, and it ignores
        /// onHideUnity. The real FB.Init finishes asynchronously and reports completion later.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            List<string> asked = new List<string>(permissions ?? new string[0]);
            asked.Add("publish_actions");
            LogIn(asked, callback);
        }

        // The token is made from the user id; a second login of the same user keeps the permissions granted before.
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Dictionary<string, object> answer;
            if (string.IsNullOrEmpty(StandInUserId))
            {
                answer = new Dictionary<string, object> { { "cancelled", true } };
            }
            else
            {
                AccessToken current = AccessToken.CurrentAccessToken;
                List<string> granted = current != null && current.UserId == StandInUserId ? new List<string>(current.Permissions) : new List<string>();
                foreach (string permission in permissions ?? new string[0])
                {
                    if (!granted.Contains(permission))
                    {
                        granted.Add(permission);
                    }
                }
                AccessToken.CurrentAccessToken = new AccessToken("fbtoken-" + StandInUserId, StandInUserId, granted);
                answer = new Dictionary<string, object>
                {
                    { "access_token", AccessToken.CurrentAccessToken.TokenString },
                    { "user_id", StandInUserId },
                    { "permissions", string.Join(",", granted) }
                };
            }
            UnityEngine.Host.Print("facebook", "login " + Json.Serialize(answer));
            if (callback != null)
            {
                callback(new Result(answer));
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        // Answers GET "/me" with the asked fields it knows (id, first_name); any other query is an error.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            Result result;
            string[] parts = (query ?? "").Split('?');
            if (!IsLoggedIn)
            {
                result = new Result(null, "not logged in");
            }
            else if (method != HttpMethod.GET || parts[0].Trim('/') != "me")
            {
                result = new Result(null, "unsupported query: " + method + " " + query);
            }
            else
            {
                List<string> fields = new List<string> { "id", "first_name" };
                foreach (string parameter in parts.Length > 1 ? parts[1].Split('&') : new string[0])
                {
                    if (parameter.StartsWith("fields="))
                    {
                        fields = new List<string>(parameter.Substring(7).Split(','));
                    }
                }
                Dictionary<string, object> answer = new Dictionary<string, object>();
                if (fields.Contains("id"))
                {
                    answer["id"] = AccessToken.CurrentAccessToken.UserId;
                }
                if (fields.Contains("first_name"))
                {
                    answer["first_name"] = StandInFirstName;
                }
                result = new Result(answer);
            }
            UnityEngine.Host.Print("facebook", "graph " + method + " " + query + " -> " + result.RawResult);
            if (callback != null)
            {
                callback(result);
            }
        }

        // The dialog sends to the given ids, or else to the StandInFriends the user picks; none picked = cancelled.
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            // This stub ignores filters, excludeIds, maxRecipients and title and shows no dialog,
            // while the real AppRequest passes them to its request dialog.
            Result result;
            List<string> picked = new List<string>(to ?? StandInFriends ?? new List<string>());
            if (!IsLoggedIn)
            {
                result = new Result(null, "not logged in");
            }
            else if (picked.Count == 0)
            {
                result = new Result(new Dictionary<string, object> { { "cancelled", true } });
            }
            else
            {
                StandInRequests.Add((message, string.Join(",", picked), data));
                result = new Result(new Dictionary<string, object>
                {
                    { "request", StandInRequests.Count.ToString() },
                    { "to", string.Join(",", picked) }
                });
            }
            UnityEngine.Host.Print("facebook", "app request \"" + message + "\" data \"" + data + "\" -> " + result.RawResult);
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
            string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            // This stub ignores toId, picture and mediaSource and shows no dialog, while the real
            // FeedShare passes them to its share dialog.
            Result result;
            string post = string.Join(" | ", link, linkName, linkCaption, linkDescription);
            if (!IsLoggedIn)
            {
                result = new Result(null, "not logged in");
            }
            else
            {
                StandInPosts.Add(post);
                result = new Result(new Dictionary<string, object> { { "postId", AccessToken.CurrentAccessToken.UserId + "_" + StandInPosts.Count } });
            }
            UnityEngine.Host.Print("facebook", "feed post " + post + " -> " + result.RawResult);
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}
