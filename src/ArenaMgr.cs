/*
 * Client-side singleton that sends arena requests to the game server and passes the results to
 * caller callbacks. Each request method is a coroutine: it sends a named encrypted operation over
 * the shared GameServer connection, waits through WaitUntilDoneWithLoadingBar, then calls the
 * supplied Action with the return code and results. Several responses also carry the server's
 * current time. SyncServerTime stores that time together with the client's UTC clock, so
 * GetRemainTime can turn server timestamps such as cool-down ends into time left on this device.
 * SetNetConnection must run, and an instance must have woken, before any request starts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using Lidgren.Network;
using ArenaSystem;

/// <summary>
/// 아레나 전용 매니저.
/// 
/// 1. 아레나 랭커 리스트(탑 10)를 갱신해준다. 공개 아레나라서 로그인 하자마자 바로 해주셔도되고, 아레나씬에서 첫 시작할 때 부터 10초 ~ 30초 단위로 주기적으로 갱신해 주시면 됩니다.
/// 2. 아레나 로그(수호 로그, 공격 로그)는 아레나 씬에서 로그 탭 선택 시 열때마다 갱신해주는식으로 합니다.
/// 3. 내 아레나 및 대상 아레나는 아레나 씬 들어간 시점 or 영웅리스트 재설정 후 or 리롤(상단, 하단) 시 갱신
/// 
/// 4. DelegateAction 처리를 해주셔야 할 메소드 : getMyArenaOPR, getArenaTargetOPR, getMyArenaRankOPR
/// 5. 아레나 타겟만 리롤 하고 싶으시면 : getArenaTargetOPR 에서 true 만 보내시면 됩니다
/// 6. 상대 공격력 볼 때(마우스 오버시, 터치시) : getOtherArenaOPR 에서 아레나 정보를 바로 받아와서 사용.
/// </summary>
public class ArenaMgr : MonoBehaviour
{
    public static ArenaMgr s_Instance = null;
    /// <summary>
    /// Shared by every request method; it must be set through SetNetConnection before any request
    /// coroutine runs.
    /// </summary>
    public static NetConnection GameServer { get; private set; }
    public static void SetNetConnection(NetConnection gameServer) { GameServer = gameServer; }

    // 네트워크 처리 중일때 띄어줄 로딩 게임오브젝트
    public GameObject mg_NetWorkCircleLoading;

	/// <summary>
	/// Server clock value from the most recent response that carried one; it stays
	/// default(DateTime) until SyncServerTime first runs.
	/// </summary>
	DateTime serverTime;
	//서버시간과 클라시간 sync 맞췄을 때 시간, GetRemainTime에서 차이 계산을 위해
	DateTime clientTimeWhenSync;

    /// <summary>
    /// Keeps a single instance. A later copy destroys its own GameObject and returns before
    /// touching s_Instance, so the first instance stays in place and persists across scene loads.
    /// </summary>
    void Awake()
    {
        if (s_Instance != null && s_Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        s_Instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
    }

    void Update()
    {
    }

	/// <summary>
	/// Converts a server-clock instant to the client clock by adding the offset recorded at sync,
	/// then subtracts now. Example: the sync saw server 12:00:00 while the client read 12:00:05.
	/// For checkTime 12:10:00, elapsed is 10 min and currentTime is 12:10:05. With UtcNow at
	/// 12:03:05 the result is 7 min. A past instant gives a negative span.
	/// </summary>
	public TimeSpan GetRemainTime(DateTime checkTime)
	{
		//클라 sync 에서 변경된 시간 - 서버 sync시간 -> 기존에 sync 시간에서 몇만큼 차이가 나는지 계산(지난시간)
		TimeSpan elapsedTime = checkTime - serverTime;
		//sync 한 시간에 지난시간 더하기.
		DateTime currentTime = clientTimeWhenSync + elapsedTime;
		//남은시간 계산.
		TimeSpan remainTime = currentTime - DateTime.UtcNow;
		return remainTime;
	}

	public TimeSpan GetCoolTimeRemain(Arena arena)
	{
		// CoolTime is treated as a server-clock timestamp, so a negative result means the
		// cool-down is over.
		return GetRemainTime(arena.CoolTime);
	}

    /// <summary>
    /// Reads s_Instance, so it needs an instance that has run Awake. Without a loading object it
    /// uses the response's own waiting routine; otherwise a static coroutine shows and hides the
    /// object around the wait.
    /// </summary>
    public static Coroutine WaitUntilDoneWithLoadingBar(Locus.NetMessage.ResponseBase baseObj)
    {
        if (s_Instance.mg_NetWorkCircleLoading == null)
            return baseObj.WaitUntilDoneWithLoadingBar();
        else
            return StaticCoroutine.StartStaticCoroutine(_WaitUntilDoneWithLoadingBar(baseObj));
    }

    public static IEnumerator _WaitUntilDoneWithLoadingBar(Locus.NetMessage.ResponseBase baseObj)
    {
        if (s_Instance.mg_NetWorkCircleLoading != null)
            s_Instance.mg_NetWorkCircleLoading.SetActive(true);
        // The null check is repeated after the wait because the field can change or the object can
        // be destroyed while the request is pending.
        yield return baseObj.WaitUntilDone();
        if (s_Instance.mg_NetWorkCircleLoading != null)
            s_Instance.mg_NetWorkCircleLoading.SetActive(false);
    }


    // 아레나 랭커 리스트.
	private List<Arena> rankerList;
    public List<Arena> getArenaRankerList()
    {
        return rankerList;
    }

    public IEnumerator getArenaRankerListOPR(byte arenaType, Action<SByte, List<Arena>> delegateAction)
    {
        // Result2 is the server time used for the clock sync.
        Response<List<Arena>, DateTime> response = GameServer.SendOPREncrypted<List<Arena>, DateTime>("getArenaRankerListOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result2);
            // A null list keeps the previous cache rather than clearing it.
            if (response.Result1 != null)
                rankerList = response.Result1;
        }
        // The callback also runs on failure and receives the last cached list, which is null if no
        // request has succeeded yet.
        if (delegateAction != null)
            delegateAction(response.ReturnCode, rankerList);
    }


    //아레나 로그
	private List<ArenaLog> logList;
    public IEnumerator getArenaLogOPR(byte arenaType, Action<SByte, List<ArenaLog>> delegateAction)
    {
        Response<List<ArenaLog>, DateTime> response = GameServer.SendOPREncrypted<List<ArenaLog>, DateTime>("getArenaLogOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result2);
            if (response.Result1 != null)
            {
                logList = response.Result1;
                // Sorts newest first, because comparing t2 to t1 reverses the ascending order.
                // Logs at 09:00 and 10:00 end up as [10:00, 09:00].
                logList.Sort( ( t1, t2 ) => t2.LogTime.CompareTo( t1.LogTime ) );
            }
        }
        if (delegateAction != null)
            delegateAction(response.ReturnCode, logList);
    }

    //아레나 영웅 리스트 갱신하기
    public IEnumerator updateMyArenaHeroOPR(byte arenaType, List<short> heroList, Action<SByte, bool, int> delegateAction)
    {

        // Unlike the other refresh calls, this response carries no server time, so no sync happens
        // here.
        Response<bool, Int32> response = GameServer.SendOPREncrypted<bool, Int32>("updateMyArenaHeroOPR", arenaType, heroList);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            if (delegateAction != null)
                delegateAction(response.ReturnCode, response.Result1, response.Result2);
        }
        else
        {
            // On failure the callback receives false and int.MaxValue, so callers must check the
            // return code before using those values.
            if (delegateAction != null)
                delegateAction(response.ReturnCode, false, int.MaxValue);
        }
    }

    //내 아레나 정보 갱신.
    public IEnumerator getMyArenaOPR(byte arenaType, Action<SByte, bool, int, List<ArenaHero>> delegateAction)
    {
        Response<bool, Int32, List<ArenaHero>, DateTime> response = GameServer.SendOPREncrypted<bool, Int32, List<ArenaHero>, DateTime>("getMyArenaOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            // The sync runs before the callback, so the callback already sees the new offset in
            // GetRemainTime.
            SyncServerTime(response.Result4);
            if (delegateAction != null)
                delegateAction(response.ReturnCode, response.Result1, response.Result2, response.Result3);
        }
        else
        {
            if (delegateAction != null)
                delegateAction(response.ReturnCode, false, int.MaxValue, null);
        }
    }

    public IEnumerator getMyArenaRankOPR(byte arenaType, Action<SByte, bool, int> delegateAction)
    {
        Response<bool, Int32, DateTime> response = GameServer.SendOPREncrypted<bool, Int32, DateTime>("getMyArenaRankOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            // Result3 is the server time for this response.
            SyncServerTime(response.Result3);
            if (delegateAction != null)
                delegateAction(response.ReturnCode, response.Result1, response.Result2);
        }
        else
        {
            if (delegateAction != null)
                delegateAction(response.ReturnCode, false, int.MaxValue);
        }
    }

    //상대방 정보 갱신 (상대방 공격력 보여줄 때 사용할 API)
    public IEnumerator getOtherArenaOPR(byte arenaType, Int64 id, Int32 curRank, Action<SByte, Arena> delegateAction)
    {
        // The result goes only to the callback; nothing is stored on the manager.
        Response<Arena> response = GameServer.SendOPREncrypted<Arena>("getOtherArenaOPR", arenaType, id, curRank);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            if (delegateAction != null)
                delegateAction(response.ReturnCode, response.Result);
        }
        else
        {
            if (delegateAction != null)
                delegateAction(response.ReturnCode, null);
        }
    }

    //대상 아레나 정보 갱신.
    public IEnumerator getArenaTargetOPR(byte arenaType, bool bNewRefresh, Action<SByte, List<Arena>> delegateAction)
    {
        Response<List<ArenaDTO>> response = GameServer.SendOPREncrypted<List<ArenaDTO>>("getArenaTargetOPR", arenaType, bNewRefresh);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            // The DTOs are converted to Arena objects only when there is a callback to receive
            // them.
            if (delegateAction != null)
            {
                List<Arena> arenaTarget = new List<Arena>();

                for (int idx = 0; idx < response.Result.Count; ++idx)
                {
                    arenaTarget.Add(new Arena(response.Result[idx]));
                }

                delegateAction(response.ReturnCode, arenaTarget);
            }
        }
        else
        {
            // A failed request passes a null list, not an empty one.
            if (delegateAction != null)
                delegateAction(response.ReturnCode, null);
        }
    }

    //아레나 싸움 들어가기
    public IEnumerator startArenaTESTOPR(byte arenaType, Int64 id)
    {
        Response<Int32, Int32> response = GameServer.SendOPREncrypted<Int32, Int32>("startArenaTESTOPR", arenaType, id);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            DBG.Log("startArenaTESTOPR Success. target_id : " + id + " myRank : " + response.Result1 + " yourRank : " + response.Result2);
        }
        else
        {
            // Casting the return code to ArenaErrorCode makes the log show the enum name instead
            // of the raw number.
            DBG.Log("[startArena] response FAIL. returnCode : " + ((ArenaErrorCode)response.ReturnCode).ToString());
        }
    }

    //아레나 싸움 끝내기. bWin true-승리 false-패배
    public IEnumerator endArenaTESTOPR(byte arenaType, Int64 id, bool bWin)
    {
        // Like the start call, this only logs the result; no callback or cached state is updated.
        Response<Int32, Int32> response = GameServer.SendOPREncrypted<Int32, Int32>("endArenaTESTOPR", arenaType, id, bWin);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            DBG.Log("endArenaTESTOPR Success. target_id : " + id + " myNewRank : " + response.Result1 + " yourNewRank : " + response.Result2);
        }
        else
        {
            DBG.Log("[endArenaTESTOPR] response FAIL. returnCode : " + ((ArenaErrorCode)response.ReturnCode).ToString());
        }
    }


    //TEST OPR
    public IEnumerator takeSnapShotTestOPR(byte arenaType)
    {
        // The returned DateTime is only logged and is not passed to SyncServerTime.
        Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("takeSnapShotTestOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            DBG.Log("takeSnapShotTestOPR Success. Time : " + response.Result);
        }
        else
        {
            DBG.Log("[takeSnapShotTestOPR] response FAIL. returnCode : " + ((ArenaErrorCode)response.ReturnCode).ToString());
        }
    }

    //TEST OPR
    public IEnumerator getMySnapshotTestOPR(byte arenaType)
    {
        Response<ArenaSnapshot> response = GameServer.SendOPREncrypted<ArenaSnapshot>("getMySnapshotTestOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            // The snapshot is written to the log through its own getLog text.
            DBG.Log("getMySnapshotTestOPR Success. " + response.Result.getLog());
        }
        else
        {
            DBG.Log("[getMySnapshotTestOPR] response FAIL. returnCode : " + ((ArenaErrorCode)response.ReturnCode).ToString());
        }
    }

    //TEST OPR
    public IEnumerator updateRewardTestOPR(byte arenaType)
    {
        Response<ArenaSnapshot> response = GameServer.SendOPREncrypted<ArenaSnapshot>("updateRewardTestOPR", arenaType);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            // The result is handled the same way as the snapshot query: it is logged, and nothing
            // is kept.
            DBG.Log("updateRewardTestOPR Success. " + response.Result.getLog());
        }
        else
        {
            DBG.Log("[updateRewardTestOPR] response FAIL. returnCode : " + ((ArenaErrorCode)response.ReturnCode).ToString());
        }
    }

	/// <summary>
	/// Records the server time together with the client's UTC time at the same moment.
	/// GetRemainTime depends on this pair, so the two fields must always be updated together.
	/// </summary>
	public void SyncServerTime( DateTime serverTime )
	{
		this.serverTime = serverTime;
		clientTimeWhenSync = DateTime.UtcNow;
	}
}
