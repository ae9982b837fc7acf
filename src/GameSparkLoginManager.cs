/*
 * Authenticates with GameSparks at Start using fixed credentials and logs whether it worked.
 */
using GameSparks.Api.Responses;
using UnityEngine;
using GameSparks.Api.Requests;
public class GameSparkLoginManager : MonoBehaviour {

	void Start () {
        new AuthenticationRequest()
            .SetUserName("demo_player")
            .SetPassword("PASSWORD_PLACEHOLDER")
            .Send((AuthenticationResponse AR) => {
                if (AR.HasErrors)
                    Game.Logging("Didnt Work: " + AR.Errors);
                else
                    Game.Logging("Worked");
            });
    }
}
