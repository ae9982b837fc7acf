/*
 * Tracks a Facebook invite quota as a limit and a used count. After each change it sends both
 * values to GameSparks as a durable USER_FB_INVITE_LIMIT_SET event.
 */
using GameSparks.Api.Responses;
using UnityEngine;
using GameSparks.Api.Messages;
using Boomlagoon.JSON;
using GameSparks.Api.Requests;

public class FBFriendInviteLimit  {

	public FBFriendInviteLimit(int limit,int used)
	{
		this.limit=limit;
		this.used=used;
	}
	private int limit;

	private int used;
	public int Limit {
		get {
			return limit;
		}
	}
	
	public int Used {
		get {
			return used;
		}
	}
	public bool UsedOneInvite()
	{
		// Once used equals limit, calls return false and send nothing until BuyiedMoreLimit raises
		// the limit.
		if(used==limit)
			return false;
		else
		{
			used++;
			UpdateServerUSER_FB_INVITE_LIMIT_SET();
			return true;
		}
	}
	public bool BuyiedMoreLimit(int amt)
	{
		limit+=amt;
		UpdateServerUSER_FB_INVITE_LIMIT_SET();
		return true;
	}
	private void UpdateServerUSER_FB_INVITE_LIMIT_SET()
	{
        new LogEventRequest()
            .SetDurable(true)
            .SetEventKey("USER_FB_INVITE_LIMIT_SET")
            .SetEventAttribute("LIMIT", limit)
            .SetEventAttribute("USED", used)
            .Send((LogEventResponse responses) =>
                  {
                  });
	}
}
