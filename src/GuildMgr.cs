/*
 * Wraps the guild server operations as Unity coroutines and keeps the client-side guild cache that
 * those operations refresh. Each operation sends a named encrypted request over the shared static
 * connection and waits for it, with an optional loading indicator. On success it records the
 * server clock, updates the cached state (own guild, recommended list, member serials) and then
 * passes the return code and results to the caller's callback. SetNetConnection must run before
 * any request, and Awake must have set the singleton before the static wait helpers are used.
 * Callers drive each method through StartCoroutine.
 */
using Locus.NetMessage;
using Lidgren.Network;
using UnityEngine;
using System.Collections;
using GuildSystem;
using System;
using System.Collections.Generic;
using System.Linq;

public class GuildMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by the first instance; any later instance destroys its own GameObject, so the
	/// static wait helpers below always read this one.
	/// </summary>
	public static GuildMgr s_Instance = null;
	/// <summary>
	/// Optional indicator; when it is unassigned, WaitUntilDoneWithLoadingBar falls back to
	/// ResponseExtention's own loading bar.
	/// </summary>
	public GameObject mg_NetWorkCircleLoading;

	/// <summary>
	/// Shared by every request method, which dereferences it directly; it is assigned only through
	/// SetNetConnection.
	/// </summary>
	public static NetConnection GameServer { get; private set; }

	/// <summary>
	/// Written together with clientTimeWhenSync by SyncServerTime; the pair anchors server
	/// timestamps to the client's UtcNow.
	/// </summary>
	private DateTime serverTime;
	private DateTime clientTimeWhenSync; 
	/// <summary>
	/// How long, in seconds, a successful recommended-list result is served from cache before the
	/// next call goes back to the server.
	/// </summary>
	private float cacheSecRecom = 1f;
	
	// Rank
	private List<Guild> recommandGuildList;
	/// <summary>
	/// UTC moment the recommended-list cache expires; Awake sets it to "now", so the first request
	/// always goes to the server.
	/// </summary>
	private DateTime cacheTimeRecom;
	
	// MyGuild
	private Guild myGuild;
	/// <summary>
	/// Serial returned with the last member list of the player's own guild; it is sent back on the
	/// next member request for that same guild.
	/// </summary>
	private int myGuildMemberSerial  = 0;
	/// <summary>
	/// Time left until cacheTimeRecom, clamped so it never goes negative: with expiry 0.4 s ahead
	/// it returns 0.4 s, and once expired it returns a zero span.
	/// </summary>
	public TimeSpan RemainCacheRecom
	{
		get { if (cacheTimeRecom > DateTime.UtcNow) return cacheTimeRecom - DateTime.UtcNow; return new TimeSpan(0); }
	}
	
	
	/// <summary>
	/// While this is true, getRecommandGuildListOPR answers from the cached list without any
	/// network call.
	/// </summary>
	public bool IsCacheRecom
	{
		get { if (this.cacheTimeRecom > DateTime.UtcNow) return true; return false; }
	}
	
	/// <summary>
	/// Same role as myGuildMemberSerial but for the pending join-request list; getReqGuildMemberOPR
	/// overwrites it after every success, whatever guild was asked for.
	/// </summary>
	private int reqGuildMemberSerial = 0;


	public DateTime ServerTime
	{
		get { return this.serverTime; }
	}
	
	/// <summary>
	/// Maps a server timestamp onto the client clock: the server-side offset from the last sync is
	/// added to the client time of that sync, and the result is subtracted from now. Example:
	/// synced at server 12:00 / client 09:00, checkTime 11:55 maps to 09:00 - 5 min = 08:55; at
	/// client 09:02 it returns +7 min, so a positive result means checkTime is in the past.
	/// </summary>
	public TimeSpan GetPassedTime(DateTime checkTime)
	{
		// ex)  checkTIme : -00:05:00 (-5분)
		TimeSpan serverPassedTime = checkTime - this.serverTime;
		DateTime theTime = this.clientTimeWhenSync + serverPassedTime;
		TimeSpan GapInSeconds = DateTime.UtcNow - theTime;
		return GapInSeconds;
    }
    /// <summary>
    /// Same mapping as GetPassedTime with the subtraction reversed, so a positive result means
    /// checkTime is still ahead. With the sync above, checkTime 12:10 maps to client 09:10; at
    /// 09:02 it returns +8 min.
    /// </summary>
    public TimeSpan GetRemainTime(DateTime checkTime)
    {
        // ex)  checkTIme : -00:05:00 (-5분)
        TimeSpan serverPassedTime = checkTime - this.serverTime;
        DateTime theTime = this.clientTimeWhenSync + serverPassedTime;
        TimeSpan GapInSeconds = theTime - DateTime.UtcNow;
        return GapInSeconds;
    }

	/// <summary>
	/// Must be called before any request coroutine runs, since each one calls
	/// GameServer.SendOPREncrypted.
	/// </summary>
	public static void SetNetConnection(NetConnection gameServer)
	{
		GameServer = gameServer;
	}


	/// <summary>
	/// The duplicate check and early return keep a second instance from replacing s_Instance.
	/// Setting serverTime and clientTimeWhenSync to the same instant makes the time mapping an
	/// identity until the first SyncServerTime, so server times are treated as client UTC until
	/// then.
	/// </summary>
	void Awake()
	{
		if (s_Instance != null && s_Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		s_Instance = this;
		// Keeps the manager and its cached guild state alive across scene loads.
		DontDestroyOnLoad(this);

		this.serverTime = DateTime.UtcNow;
		this.clientTimeWhenSync = DateTime.UtcNow;
		this.cacheTimeRecom = DateTime.UtcNow;
	}

	void Start()
	{	
	}
	
	void Update()
	{
	}

	public void OnConnected()
	{
		DBG.Log("OnConnected, here is GuildMgr");
	}
	
	public void OnDisconnected(string reason)
	{
		DBG.Log("OnDisconnected, here is GuildMgr");
	}

	/// <summary>
	/// Chooses how to wait for a response: the library's loading bar when no indicator is assigned,
	/// otherwise the local indicator through a static coroutine. It reads s_Instance, so it needs
	/// Awake to have run. The returned Coroutine is what each request method yields on.
	/// </summary>
	public static Coroutine WaitUntilDoneWithLoadingBar(ResponseBase baseObj)
	{
		if (s_Instance.mg_NetWorkCircleLoading == null)
		{
			return ResponseExtention.WaitUntilDoneWithLoadingBar(baseObj);
		}
		else
		{
			return (StaticCoroutine.StartStaticCoroutine(_WaitUntilDoneWithLoadingBar(baseObj)));
		}
	}
	
	/// <summary>
	/// Shows the indicator, waits on the response with -1f passed as the wait argument, then hides
	/// it.
	/// </summary>
	public static IEnumerator _WaitUntilDoneWithLoadingBar(ResponseBase baseObj)
	{
		if (s_Instance.mg_NetWorkCircleLoading != null)
		{
			s_Instance.mg_NetWorkCircleLoading.SetActive(true);
		}

		yield return baseObj.WaitUntilDone(-1f);

		// The indicator is checked again after the wait because Unity's null check is also true
		// for an object destroyed in the meantime.
		if (s_Instance.mg_NetWorkCircleLoading != null)
		{
			s_Instance.mg_NetWorkCircleLoading.SetActive(false);
		}
	}
	
	
	
	#region Rank
	// =========================================================================
	
	public IEnumerator getRecommandGuildListOPR(Action<sbyte, List<Guild>> delegateAction)
	{
		// On a cache hit the callback gets code 0 and the last stored list, and nothing is sent.
		if (this.IsCacheRecom)
		{
			if (delegateAction != null)
				delegateAction(0, this.recommandGuildList);
			yield break;
		}
		
		// The request has no arguments; Result1 is the guild list and Result2 is the server time.
		Response<List<Guild>, DateTime> response = GameServer.SendOPREncrypted<List<Guild>, DateTime>("getRecommandGuildListOPR");
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			// A null list on success keeps the previous list, so the callback never gets a freshly
			// nulled list.
			if (response.Result1 != null)
			{
				this.recommandGuildList = response.Result1;
			}
			// The expiry restarts on every success, so with cacheSecRecom = 1 calls within the
			// next second are served from cache.
			this.cacheTimeRecom = DateTime.UtcNow.AddSeconds(this.cacheSecRecom);
		}
		
		// On failure the callback still receives the previously cached list, which may be null,
		// together with the failing return code.
		if (delegateAction != null)
			delegateAction(response.ReturnCode, this.recommandGuildList);
	}

	/// <summary>
	/// Sends ten times the given amount (amount 3 sends 30), and then handles the response exactly
	/// like the recommended list, including refreshing its cache.
	/// </summary>
	public IEnumerator addTESTUserAndGuildOPRTEST(int amount, Action<sbyte, List<Guild>> delegateAction)
	{
		Response<List<Guild>, DateTime> response = GameServer.SendOPREncrypted<List<Guild>, DateTime>("addTESTUserAndGuildOPRTEST", amount * 10);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			if (response.Result1 != null)
			{
				this.recommandGuildList = response.Result1;
			}
			this.cacheTimeRecom = DateTime.UtcNow.AddSeconds(this.cacheSecRecom);
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, this.recommandGuildList);
	}

	#endregion

	#region Guild
	// =========================================================================

	public IEnumerator getMyGuildOPR(Action<sbyte, Guild> delegateAction)
	{
		// Fetches the player's own guild and replaces the cache with it.
		Response<Guild, DateTime> response = GameServer.SendOPREncrypted<Guild, DateTime>("getMyGuildOPR");
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			this.myGuild = response.Result1;
		}
		else
		{
			// Clearing on failure makes the update methods answer NotValidPlayer, and makes member
			// requests send serial 0 for every guild until the own guild is fetched again.
			myGuild = null;
		}

		if (delegateAction != null)
			delegateAction(response.ReturnCode, this.myGuild);
	}

	public IEnumerator getMyGuildBasicInfoOPR(Action<sbyte, int, string> delegateAction)
	{
		// This response carries only the id and name, so it does no time sync; on failure the
		// callback receives 0 and an empty string.
		Response<int, string> response = GameServer.SendOPREncrypted<int, string>("getMyGuildBasicInfoOPR");
		yield return WaitUntilDoneWithLoadingBar(response);

		int gId = 0;
		string gName = string.Empty;

		if (response.IsSucceeded)
		{
			gId = response.Result1;		// gId
			gName = response.Result2;	// gName
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, gId, gName);
	}
	
	/// <summary>
	/// Fetches any guild by id; the result goes only to the callback and never replaces myGuild.
	/// </summary>
	public IEnumerator getGuildOPR(int gId, Action<sbyte, Guild> delegateAction)
	{
		Response<Guild, DateTime> response = GameServer.SendOPREncrypted<Guild, DateTime>("getGuildOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		Guild theGuild = null;
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			theGuild = response.Result1;
		}

		if (delegateAction != null)
			delegateAction(response.ReturnCode, theGuild);
	}
	
	/// <summary>
	/// The callback receives the guild list, or null on failure; nothing here is cached.
	/// </summary>
	public IEnumerator getRequestGuildOPR(Action<sbyte, List<Guild>> delegateAction)
	{
		Response<List<Guild>, DateTime> response = GameServer.SendOPREncrypted<List<Guild>, DateTime>("getRequestGuildOPR");
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<Guild> resultList = null;
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			resultList = response.Result1;
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, resultList);
	}

	public IEnumerator getGuildMemberOPR(long gId, Action<sbyte, List<GuildUserInfo>> delegateAction)
	{
		// serial 파라미터 조작 !!!
		int serial = this.myGuildMemberSerial;
		// The stored serial is sent only when the request targets the cached own guild; for any
		// other guild, or with no cached guild, 0 is sent.
		if ((myGuild == null) || (myGuild.GId != gId))
		{
			serial = 0;
		}

		Response<List<GuildUserInfo>, DateTime, int> response = GameServer.SendOPREncrypted<List<GuildUserInfo>, DateTime, int>("getGuildMemberOPR", gId, serial);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<GuildUserInfo> resultList = null;
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			resultList = response.Result1;


			// 내 길드인 경우는 있으면 캐시처리.
			if ((myGuild != null) && (myGuild.GId == gId))
			{
				// myGuild is checked again after the wait, so it reflects the state when the
				// response arrived. ToDictionary rebuilds MemberDic keyed by Id and throws on
				// duplicate ids or a null list.
				this.myGuild.MemberDic = resultList.ToDictionary(x => x.Id);
				// Stored only for the own guild, so the next own-guild request sends this serial
				// back.
				this.myGuildMemberSerial = response.Result3;
			}
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, resultList);
	}

	public IEnumerator getReqGuildMemberOPR(long gId, Action<sbyte, List<GuildUserInfo>> delegateAction)
	{
		// serial 파라미터 조작 !!!
		int serial = this.reqGuildMemberSerial;
		// Same rule as for the member list: a non-own guild gets serial 0.
		if ((myGuild == null) || (myGuild.GId != gId))
		{
			serial = 0;
		}
		
		Response<List<GuildUserInfo>, DateTime, int> response = GameServer.SendOPREncrypted<List<GuildUserInfo>, DateTime, int>("getReqGuildMemberOPR", gId, serial);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<GuildUserInfo> resultList = null;
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			resultList = response.Result1;
			// Overwritten for any gId, so later own-guild requests send the serial from the most
			// recent call.
			this.reqGuildMemberSerial = response.Result3;
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, resultList);
	}
	
	#endregion
	
	
	#region Create Guild
	// =========================================================================

	public IEnumerator createGuildOPR(string GName, short GMark, bool bAutoJoin, int JoinLevel, Action<sbyte, Guild, int> delegateAction)
	{
		// Sends name, mark, auto-join flag and join level. On success the new guild becomes
		// myGuild. On failure the callback still gets whatever myGuild held before, together with
		// Result3.
		Response<Guild, DateTime, int> response = GameServer.SendOPREncrypted<Guild, DateTime, int>("createGuildOPR", GName, GMark, bAutoJoin, JoinLevel);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			this.myGuild = response.Result1;
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, myGuild, response.Result3);
	}

	public IEnumerator updateGuildNoticeOPR(int gId, string notice, Action<sbyte, Guild> delegateAction)
	{
		// Without a cached own guild nothing is sent and the callback gets NotValidPlayer with a
		// null guild.
		if (this.myGuild == null)
		{
			if (delegateAction != null)
				delegateAction((sbyte)GuildErrorCode.NotValidPlayer, null);
			yield break;
		}
		
		// The response carries only the server time; the local notice is changed only after
		// success, so the cache matches what the server accepted.
		Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("updateGuildNoticeOPR", gId, notice);
		yield return WaitUntilDoneWithLoadingBar(response);

		if (response.IsSucceeded)
		{
			this.myGuild.Notice = notice;
			this.SyncServerTime(response.Result);
		}

		if (delegateAction != null)
			delegateAction(response.ReturnCode, this.myGuild);
	}

	public IEnumerator updateGuildInfoOPR(int gId, short GMark, bool bAutoJoin, int JoinLevel, Action<sbyte, Guild> delegateAction)
	{
		// Same guard as updateGuildNoticeOPR: no cached own guild means no request.
		if (this.myGuild == null)
		{
			if (delegateAction != null)
				delegateAction((sbyte)GuildErrorCode.NotValidPlayer, null);
			yield break;
		}
		
		// Mark, auto-join and join level are copied into the cache only on success.
		Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("updateGuildInfoOPR", gId, GMark, bAutoJoin, JoinLevel);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.myGuild.GMark = GMark;
			this.myGuild.AutoJoin = bAutoJoin;
			this.myGuild.JoinLevel = JoinLevel;
			this.SyncServerTime(response.Result);
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, this.myGuild);
	}
	#endregion
	
	#region Request Join
	// =========================================================================

	public IEnumerator requestJoinGuildOPR(int gId, Action<sbyte, bool> delegateAction)
	{
		// Result1 is handed to the callback as the auto-join flag and is false on failure; myGuild
		// is not refreshed here.
		Response<bool, DateTime> response = GameServer.SendOPREncrypted<bool, DateTime>("requestJoinGuildOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		bool bAutoJoined = false;
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			bAutoJoined = response.Result1;
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, bAutoJoined);
	}
	
	/// <summary>
	/// Sends a join request on behalf of requesterId and only logs the outcome; there is no
	/// callback.
	/// </summary>
	public IEnumerator requestJoinGuildOPRTEST(long requesterId, int gId)
	{
		Response<bool, DateTime> response = GameServer.SendOPREncrypted<bool, DateTime>("requestJoinGuildOPRTEST", requesterId, gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result2);
			DBG.Log("[requestJoinGuildOPRTEST] Success! AutoJoin : "+response.Result1);
		}
		else
		{
			DBG.Log("[requestJoinGuildOPRTEST] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
	}

	/// <summary>
	/// The callback gets the return code and the same gId that was passed in.
	/// </summary>
	public IEnumerator cancelJoinGuildOPR(int gId, Action<sbyte, int> delegateAction)
	{
		Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("cancelJoinGuildOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			this.SyncServerTime(response.Result);
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, gId);
	}
	
	public IEnumerator acceptJoinGuildOPR(int gId, long targetId, Action<sbyte, long> delegateAction)
	{
		// The response's bool is not read and no time sync is done; the callback gets the return
		// code and the echoed targetId, and MemberDic is left as it was.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("acceptJoinGuildOPR", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);

		if (delegateAction != null)
			delegateAction(response.ReturnCode, targetId);
	}
	
	public IEnumerator rejectJoinGuildOPR(int gId, long targetId, Action<sbyte, long> delegateAction)
	{
		// Same shape as acceptJoinGuildOPR: only the return code and the echoed targetId reach the
		// caller.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("rejectJoinGuildOPR", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);

		if (delegateAction != null)
			delegateAction(response.ReturnCode, targetId);
	}
	
	/// <summary>
	/// Sends an accept for targetId and only logs the outcome.
	/// </summary>
	public IEnumerator acceptJoinGuildOPRTEST(int gId, long targetId)
	{
		Response<bool> response = GameServer.SendOPREncrypted<bool>("acceptJoinGuildOPRTEST", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			DBG.Log("[acceptJoinGuildOPRTEST] Success! ");
		}
		else
		{
			DBG.Log("[acceptJoinGuildOPRTEST] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
	}
	
	/// <summary>
	/// Sends a reject for targetId and only logs the outcome.
	/// </summary>
	public IEnumerator rejectJoinGuildOPRTEST(int gId, long targetId)
	{
		Response<bool> response = GameServer.SendOPREncrypted<bool>("rejectJoinGuildOPRTEST", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if (response.IsSucceeded)
		{
			DBG.Log("[rejectJoinGuildOPRTEST] Success! ");
		}
		else
		{
			DBG.Log("[rejectJoinGuildOPRTEST] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
	}

	public IEnumerator kickGuildMemberOPR(int gId, long targetId, Action<sbyte, long> delegateAction)
	{
		// Only the return code and the echoed targetId reach the caller; the cached member data is
		// not changed here.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("kickGuildMemberOPR", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		if(delegateAction != null)
			delegateAction(response.ReturnCode, targetId);
	}

	public IEnumerator leaveGuildOPR(int gId, Action<sbyte> delegateAction)
	{
		// Only the return code reaches the caller, and the cached myGuild is not changed by this
		// method.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("leaveGuildOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);

		if(delegateAction != null)
			delegateAction(response.ReturnCode);
	}

	public IEnumerator handOverGuildMasterOPR(int gId, long targetId, Action<sbyte, long, bool> delegateAction)
	{
		// The server's bool becomes bChanged only on success; on failure the callback gets false.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("handOverGuildMasterOPR", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);

		bool bChanged = false;
		if (response.IsSucceeded)
		{
			bChanged = response.Result;
		}

		if(delegateAction != null)
			delegateAction(response.ReturnCode, targetId, bChanged);
	}
	
	public IEnumerator changeMasterTESTOPR(int gId, long targetId)
	{
		// Sends a master change for targetId and only logs the outcome.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("changeMasterTESTOPR", gId, targetId);
		yield return WaitUntilDoneWithLoadingBar(response);

		if (response.IsSucceeded)
		{
			DBG.Log("[changeMasterTESTOPR] Success! ");
		}
		else
		{
			DBG.Log("[changeMasterTESTOPR] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
	}

	#endregion
	
	#region Meeting
	// =========================================================================

	public IEnumerator getMeetingPlayerListOPR(int gId, Action<sbyte, DateTime, List<GuildUserInfoDTO>> delegateAction)
	{
		// Result1 is the meeting end time, Result2 the server time and Result3 the attendee list.
		// On failure the callback gets the client's now and an empty list instead of nulls.
		Response<DateTime, DateTime, List<GuildUserInfoDTO>> response = GameServer.SendOPREncrypted<DateTime, DateTime, List<GuildUserInfoDTO>>("getMeetingPlayerListOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<GuildUserInfoDTO> meetingPlayerList = new List<GuildUserInfoDTO>();
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			meetingPlayerList = response.Result3;

			if (this.myGuild != null)
			{
				// The end time is cached on the own guild only when one is cached, whichever gId
				// was requested.
				this.myGuild.MeetingTime = response.Result1;
			}
			DBG.Log("[getMeetingPlayerListOPR] Success. EndMeetingTime: "+response.Result1+
			        " meetingPlayerCnt:"+meetingPlayerList.Count);
		}
		else
		{
			DBG.Log("[getMeetingPlayerListOPR] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, meetingPlayerList);
	}
	
	public IEnumerator openGuildMeetingOPR(int gId, Action<sbyte, DateTime, int> delegateAction)
	{
		// On success the meeting end time and the returned guild points are both written to the
		// cached own guild.
		Response<DateTime, DateTime, int> response = GameServer.SendOPREncrypted<DateTime, DateTime, int>("openGuildMeetingOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		int resultGPoint = 0;
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			resultGPoint = response.Result3;
			
			if (this.myGuild != null)
			{
				this.myGuild.MeetingTime = response.Result1;
				this.myGuild.GPoint = resultGPoint;
				DBG.Log("[openGuildMeetingOPR] Success. EndMeetingTime: "+response.Result1+" resultGPoint: "+resultGPoint);
			}
		}
		else
		{
			DBG.Log("[openGuildMeetingOPR] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, resultGPoint);
	}
	
	public IEnumerator joinGuildMeetingTESTOPR(int gId, long requesterId, Action<sbyte, DateTime, GuildReward, List<GuildUserInfoDTO>> delegateAction)
	{
		// Runs the shared join logic under the test operation name, letting any requesterId be
		// sent.
		yield return StartCoroutine(joinGuildMeetingOPRCommon("joinGuildMeetingTESTOPR", gId, requesterId, delegateAction));
	}

	public IEnumerator joinGuildMeetingOPR(int gId, long myId, Action<sbyte, DateTime, GuildReward, List<GuildUserInfoDTO>> delegateAction)
	{
		// Runs the shared join logic for the player's own id and waits for it to finish.
		yield return StartCoroutine(joinGuildMeetingOPRCommon("joinGuildMeetingOPR", gId, myId, delegateAction));
	}
	
	/// <summary>
	/// The opr name is both the request name and the log label; the requester's MeetingTime is
	/// updated only if that id is already in MemberDic.
	/// </summary>
	private IEnumerator joinGuildMeetingOPRCommon(string opr, int gId, long requesterId, Action<sbyte, DateTime, GuildReward, List<GuildUserInfoDTO>> delegateAction)
	{
		Response<DateTime, DateTime, GuildReward, List<GuildUserInfoDTO>> response = GameServer.SendOPREncrypted<DateTime, DateTime, GuildReward, List<GuildUserInfoDTO>>(opr, gId, requesterId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		GuildReward guildReward = null;
		List<GuildUserInfoDTO> meetingPlayerList = new List<GuildUserInfoDTO>();
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			guildReward = response.Result3;
			meetingPlayerList = response.Result4;
			
			if (this.myGuild != null)
			{
				this.myGuild.MeetingTime = response.Result1;
				
				if (this.myGuild.MemberDic.ContainsKey(requesterId))
				{
					this.myGuild.MemberDic[requesterId].MeetingTime = response.Result1;
				}
			}
			DBG.Log("["+opr+"] Success. EndMeetingTime: "+response.Result1+
			        " GuildReward: "+guildReward.getLog());
		}
		else
		{
			DBG.Log("["+opr+"] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, guildReward, meetingPlayerList);
	}
	#endregion
	
	#region Attend
	// =========================================================================
	
	public IEnumerator getAttendPlayerListOPR(int gId, long requesterId, Action<sbyte, DateTime, List<GuildUserInfoDTO>> delegateAction)
	{
		// Only gId is sent; requesterId is used only locally to choose whose cached AttendReward
		// is reset.
		Response<DateTime, DateTime, List<GuildUserInfoDTO>> response = GameServer.SendOPREncrypted<DateTime, DateTime, List<GuildUserInfoDTO>>("getAttendPlayerListOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<GuildUserInfoDTO> attendPlayerList = new List<GuildUserInfoDTO>();
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			attendPlayerList = response.Result3;
			
			if (this.myGuild != null)
			{
				this.myGuild.AttendTime = response.Result1;
				// The reset happens only when the requester's attendance state is Off.
				if (this.myGuild.GetStateAttend(requesterId) == Helper.AddictionAttendState.Off)
				{
					// 출석 체크를 받을 경우에만 AttendReward 초기화. 처음 보상을 받았을 때는 Guild서버의 AttendReward업데이트를 위한 조작용으로 이쪽으로 후퇴한다.
					this.myGuild.MemberDic[requesterId].AttendReward = 0;
				}
			}
			DBG.Log("[attendGuildTESTOPR] Success. EndAttendTime: "+response.Result1+" attendPlayerCnt:" +attendPlayerList.Count);
		}
		else
		{
			DBG.Log("[attendGuildTESTOPR] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, attendPlayerList);
	}
	
	public IEnumerator attendGuildOPR(int gId, long requesterId, Action<sbyte, DateTime, List<GuildUserInfoDTO>> delegateAction)
	{
		// Unlike the list request, this sends requesterId, and on success it sets that member's
		// AttendTime and resets their AttendReward to 0 when the id is in MemberDic.
		Response<DateTime, DateTime, List<GuildUserInfoDTO>> response = GameServer.SendOPREncrypted<DateTime, DateTime, List<GuildUserInfoDTO>>("attendGuildOPR", gId, requesterId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		List<GuildUserInfoDTO> attendPlayerList = new List<GuildUserInfoDTO>();
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			attendPlayerList = response.Result3;
			
			if (this.myGuild != null)
			{
				this.myGuild.AttendTime = response.Result1;
				if (this.myGuild.MemberDic.ContainsKey(requesterId))
				{
					this.myGuild.MemberDic[requesterId].AttendTime = response.Result1;
					this.myGuild.MemberDic[requesterId].AttendReward = 0;
				}
			}
			DBG.Log("[attendGuildTESTOPR] Success. EndAttendTime: "+response.Result1+" attendPlayerCnt:" +attendPlayerList.Count);
		}
		else
		{
			DBG.Log("[attendGuildTESTOPR] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}

		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, attendPlayerList);
	}


	public IEnumerator getRewardAttendGuildTESTOPR(int gId, long requesterId, Action<sbyte, DateTime, byte, GuildReward> delegateAction)
	{
		// Runs the shared reward logic under the test operation name with an arbitrary
		// requesterId.
		yield return StartCoroutine(getRewardAttendGuildOPRCommon("getRewardAttendGuildTESTOPR", gId, requesterId, delegateAction));
	}
	
	public IEnumerator getRewardAttendGuildOPR(int gId, long myId, Action<sbyte, DateTime, byte, GuildReward> delegateAction)
	{
		// Runs the shared reward logic for the player's own id.
		yield return StartCoroutine(getRewardAttendGuildOPRCommon("getRewardAttendGuildOPR", gId, myId, delegateAction));
	}

	/// <summary>
	/// Result1 is the end time, Result2 the server time, Result3 the attendance reward byte and
	/// Result4 the guild reward; on failure the callback gets 0 and null for the rewards.
	/// </summary>
	private IEnumerator getRewardAttendGuildOPRCommon(string opr, int gId, long requesterId, Action<sbyte, DateTime, byte, GuildReward> delegateAction)
	{
		Response<DateTime, DateTime, byte, GuildReward> response = GameServer.SendOPREncrypted<DateTime, DateTime, byte, GuildReward>(opr, gId, requesterId);
		yield return WaitUntilDoneWithLoadingBar(response);
		
		byte attendReward = 0;
		GuildReward guildReward = null;
		
		DateTime theEndTime = DateTime.UtcNow;
		if (response.IsSucceeded)
		{
			theEndTime = response.Result1;
			this.SyncServerTime(response.Result2);
			attendReward = response.Result3;
			guildReward = response.Result4;
			
			if (this.myGuild != null)
			{
				this.myGuild.AttendTime = response.Result1;
				
				// 출석체크는 받으면 그대로 캐시데이터를 조작.
				// 하루 1개만 받을 수 있어서, 받을 수 있는 시간만 기억하고 있다가 진입시에 만료 체크.
				if (this.myGuild.MemberDic.ContainsKey(requesterId))
				{
					this.myGuild.MemberDic[requesterId].AttendTime = response.Result1;
					// The reward byte is written to the cached member so later state checks can
					// read it without another request.
					this.myGuild.MemberDic[requesterId].AttendReward = response.Result3;
				}
			}
			DBG.Log("["+opr+"] Success. EndAttendTime: "+response.Result1+" AttendReward: "+response.Result3+
			        " GuildReward: "+guildReward.getLog());
		}
		else
		{
			DBG.Log("["+opr+"] response FAIL. returnCode : "+((GuildErrorCode)response.ReturnCode).ToString());
		}
		
		if (delegateAction != null)
			delegateAction(response.ReturnCode, theEndTime, attendReward, guildReward);
	}
	#endregion
	
	
	/// <summary>
	/// Called after every successful response that carries a server time. Both fields must be
	/// written together, because GetPassedTime and GetRemainTime rely on them as a matching pair.
	/// </summary>
	public void SyncServerTime(DateTime serverTime)
	{
		this.serverTime = serverTime;
		this.clientTimeWhenSync = DateTime.UtcNow;
	}
	// =========================================================================
	public IEnumerator deleteGuildOPR(int gId, Action<sbyte> delegateAction)
	{
		// Clearing myGuild on success makes the notice and info updates refuse further calls until
		// a guild is cached again.
		Response<bool> response = GameServer.SendOPREncrypted<bool>("deleteGuildOPR", gId);
		yield return WaitUntilDoneWithLoadingBar(response);

		if (response.IsSucceeded)
		{
			this.myGuild = null;
		}
		
		if(delegateAction != null)
			delegateAction((sbyte)response.ReturnCode);
	}

	// =========================================================================
}
