/*
 * Sends a Facebook app request inviting friends to drive one of the player's cars and reports
 * progress through the static responseDelegate as a code and a message. The codes are -1 for
 * cancelled, 0 for failure, 1 for dialog success with sending under way, and 2 for server
 * confirmation. SendInvitation records the car and rent. HandleResult, the request's callback,
 * reads the recipients. If there are any, it marks the car as rented, logs the invite to
 * GameSparks and uploads the car's specification. Each Awake overwrites instance.
 */
using UnityEngine;
using Boomlagoon.JSON;
using Facebook.Unity;
using GameSparks.Api.Notifications;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
public class FBInvitationOnCar : MonoBehaviour {

	public static FBInvitationOnCar instance;

	public static event InvitationResponseDelegate responseDelegate;

	private  CarInfoScript sendInviteOnThisCar;

	public delegate void InvitationResponseDelegate(int i ,string msg);

	void Awake()
	{
		instance=this;
	}
	void Start () {
	
	}
	public void SendInvitation(CarInfoScript carInfoScript,int rent_amt)
	{
		// This field is the only link to HandleResult, so a second SendInvitation before the
		// dialog returns changes which car the first result applies to.
		sendInviteOnThisCar=carInfoScript;
		sendInviteOnThisCar.Rent_amt=rent_amt;
		FB.AppRequest ("Hey do you like to drive my taxi ", null, null, null, null, string.Empty, string.Empty, HandleResult);

	}
	public void SendServerFB_FRIENDS_INVITE_SET (string invited_to, string invited_by, string car_id, int rentAmt)
	{
        // RENT_AMT is sent as text; FBInviteDetailsManager converts it back with int.Parse.
        new LogEventRequest()
            .SetEventKey("FB_FRIENDS_INVITE_SET")
            .SetDurable(true)
            .SetEventAttribute("INVITED_TO", invited_to)
            .SetEventAttribute("INVITED_BY", invited_by)
            .SetEventAttribute("CAR_ID", car_id)
            .SetEventAttribute("RENT_AMT", rentAmt.ToString())
            .Send((response) =>
                  {
                      if (!response.HasErrors)
                      {
                          // The null checks let the event run with no subscribers.
                          if (responseDelegate != null)
                          {
                              responseDelegate(2, "Invitation  Send\n Successfully");
                          }

                      }
                      else
                      {
                          if (responseDelegate != null)
                          {
                              responseDelegate(0, "Invitation  failed");
                          }
                          Game.Logging("Error in sending invite list");
                      }
                  });
	}
	public void HandleResult(IResult result)
	{
		string to=null;
		string objectId=null;
		if (result == null) 
		{
            Game.Logging ("Null Response\n");
			return;
		}
		
		// Some platforms return the empty string instead of null.
		if (!string.IsNullOrEmpty(result.Error))
		{
            if (responseDelegate != null)
            {
                responseDelegate(0, "Invitation  failed");
            }
			Game.Logging("Error - Check log for details");
			Game.Logging("Error Response:\n" + result.Error);
		} 
		else if (result.Cancelled)
		{
            if (responseDelegate != null)
            {
                responseDelegate(-1, "You canceled\n invitation");
            }
			
			Game.Logging("Cancelled - Check log for details");
			Game.Logging ("Cancelled Response:\n" + result.RawResult);
		} 
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
            if (responseDelegate != null)
            {
                responseDelegate(1, "Please wait sending\n invitation");
            }
			Game.Logging("Success - Check log for details");
            Game.Logging ("Success Response:\n" + result.RawResult );
			var dict = result.ResultDictionary;
			// Only a non-empty "to" value leads to the three updates below. An empty one ends the
			// handler after code 1 has already been reported.
			to = dict["to"].ToString();
			if (to != null && to != string.Empty)
			{
				// The car is marked as rented in the garage before the invite and the car
				// specification go to the server.
				MyGarageManager.instance.UpdateCARS_ON_RENT(sendInviteOnThisCar.Car_id, 1, sendInviteOnThisCar.Rent_amt, 0);
				SendServerFB_FRIENDS_INVITE_SET(to,UserDetails.instance.User_id,sendInviteOnThisCar.Car_id,sendInviteOnThisCar.Rent_amt);
				MyGarageManager.instance.UpdateCarOnServer(sendInviteOnThisCar,"RENTED_CAR_SPECIFICATION_SET");
            }
        }
		else
		{
            Game.Logging("Empty Response\n");
		}
	}
}
