/*
 * Builds the list of invitations sent to the current user. The constructor sends
 * FB_FRIENDS_INVITE_GET to GameSparks and, in the reply, adds one FriendInvitesToMe and one
 * CarInfoScript per valid entry. The request is asynchronous, so both lists may still be empty
 * when the constructor returns, and readers should wait for IsFinalized. IsFinalized becomes true
 * after a successful reply, including one with no list. After an error reply it stays false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boomlagoon.JSON;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;

public class FBInviteDetailsManager {

	List<CarInfoScript> invitiCarList;

    List<FriendInvitesToMe> invitiList;

    bool isFinalized;

	public FBInviteDetailsManager()
	{
		invitiList = new List<FriendInvitesToMe>();
		invitiCarList=new List<CarInfoScript>();
		Game.Logging("FBInviteDetailsManager constructer called");
        new LogEventRequest()
            .SetEventKey("FB_FRIENDS_INVITE_GET")
            .SetEventAttribute("FB_USER_ID",UserDetails.instance.User_id)
            .Send((response) =>
                  {
                      if (!response.HasErrors)
                      {
                          // Each element holds the invitation under this same key plus the car
                          // data under RENTED_CAR_SPECIFICATION.
                          List<GSData> invitationDataList = response.ScriptData.GetGSDataList("findInvitationsforMe");
                          if(invitationDataList==null)
                          {
                              Game.Logging(" findInvitations is null");
                              // A missing list means no invitations.
                              isFinalized = true;
                              return;
                          }
                          foreach (GSData carData in invitationDataList)
                          {
                              GSData invitationGSData = carData.GetGSData("findInvitationsforMe");
                              if (invitationGSData == null)
                              {
                                  Game.Logging(" findInvitations2 is null");
                                  // An entry without data is skipped.
                                  continue;
                              }
                              Game.Logging("invitationGSData " + invitationGSData);

                              // RENT_AMT arrives as text, so int.Parse converts it. A non-numeric
                              // value throws inside the callback, before the entry's car is added
                              // and before isFinalized is set.
                              invitiList.Add(new FriendInvitesToMe(invitationGSData.GetString("INVITED_TO")
                                                        , invitationGSData.GetString("INVITED_BY")
                                                        , invitationGSData.GetString("CAR_ID")
                                                        , int.Parse(invitationGSData.GetString("RENT_AMT"))));


                              List<GSData> carDetails = carData.GetGSDataList("RENTED_CAR_SPECIFICATION");
                              Game.Logging("carDetails " + carDetails);
                              // Invites and cars are added as a pair in the same pass, so entries
                              // at the same index in invitiList and invitiCarList describe one
                              // invitation. A skipped entry adds to neither list.
                              invitiCarList.Add(new CarInfoScript(carDetails));
                          }
                          isFinalized = true; 
                      }
                      else
                      {
                          Game.Logging("Error in fetching inviti list 1 ");
                      }

                  });

		Game.Logging ("InvitiList prepaired2 "+invitiList.Count);
	}

    public List<CarInfoScript> InvitiCarList
    {
        get
        {
            return invitiCarList;
        }
    }

    public List<FriendInvitesToMe> InvitiList
    {
        get
        {
            return invitiList;
        }
    }

    public bool IsFinalized
    {
        get
        {
            return isFinalized;
        }
    }

    public class FriendInvitesToMe
    {
        protected string invited_by;
        protected string invited_to;
        protected int rent_amt;
        protected string car_id;

        /// <summary>
        /// The argument order is invited_to then invited_by, the reverse of the field order above.
        /// </summary>
        public FriendInvitesToMe(string invited_to, string invited_by, string car_id, int rent_amt)
        {
            this.invited_by = invited_by;
            this.invited_to = invited_to;
            this.car_id = car_id;
            this.rent_amt = rent_amt;
        }
    }
}
