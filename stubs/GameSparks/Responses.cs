// Stand-in for the GameSparks responses (GameSparks.Api.Responses): each wraps the JSON object the server answered.
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Core
{
    public class GSTypedResponse
    {
        internal readonly Dictionary<string, object> json;

        internal GSTypedResponse(Dictionary<string, object> json)
        {
            this.json = json;
        }

        public bool HasErrors
        {
            get { return json.ContainsKey("error"); }
        }

        // Null when the request succeeded.
        public GSData Errors
        {
            get { return HasErrors ? new GSData((IDictionary<string, object>)json["error"]) : null; }
        }

        public GSData ScriptData
        {
            get
            {
                object data;
                return new GSData(json.TryGetValue("scriptData", out data) ? (IDictionary<string, object>)data : null);
            }
        }

        public string JSONString
        {
            get { return Facebook.MiniJSON.Json.Serialize(json); }
        }
    }
}

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse
    {
        internal LogEventResponse(Dictionary<string, object> json) : base(json)
        {
        }
    }

    public class RegistrationResponse : GSTypedResponse
    {
        internal RegistrationResponse(Dictionary<string, object> json) : base(json)
        {
        }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        internal AuthenticationResponse(Dictionary<string, object> json) : base(json)
        {
        }

        public string UserId
        {
            get { return json.ContainsKey("userId") ? (string)json["userId"] : null; }
        }

        public bool? NewPlayer
        {
            get { return json.ContainsKey("newPlayer") ? (bool?)json["newPlayer"] : null; }
        }
    }
}
