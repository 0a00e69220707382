/*
 * Keeps the client-side friend state (my friends, requests sent to me, recommended friends,
 * received gifts) and runs each server operation as a coroutine. Each one sends a request over the
 * static GameServer connection, waits with an optional loading indicator, updates the cached
 * lists, then invokes a callback. Server timestamps are mapped onto the local UTC clock through
 * the pair captured by SyncServerTime, which most successful responses refresh. Awake must run
 * first because the static helpers read s_Instance, and SetNetConnection must be called before any
 * request coroutine. The sync coroutines either replace a cached list or merge into it by fId.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Locus.NetMessage;
using Lidgren.Network;
using FriendSystem;

public class FriendMgr : MonoBehaviour
{

    /// <summary>
    /// Optional object shown while a request is pending; when it is null,
    /// WaitUntilDoneWithLoadingBar hands the wait to ResponseExtention instead.
    /// </summary>
    public GameObject mg_NetWorkCircleLoading;
    #region 시간 동기화

    /// <summary>
    /// Server timestamp from the last SyncServerTime, paired with clientTimeWhenSync (the local
    /// UtcNow taken at the same moment); every server-to-client conversion below is
    /// clientTimeWhenSync + (value - serverTime).
    /// </summary>
    private DateTime serverTime;
    private DateTime clientTimeWhenSync;

    // 삭제 가능한 시간의 정보
    private DateTime deleteInitTime;
    /// <summary>
    /// Only the DeleteInitTimeClient getter writes this, returning it straight away as its result.
    /// </summary>
    private DateTime deleteInitTimeForClient;
    private TimeSpan deleteInitTimeRemain;
    /// <summary>
    /// Count received from myFriendSyncOPR and deleteFriendOPR and passed back to callbacks
    /// unchanged.
    /// </summary>
    private short deleteCount;

    public DateTime ServerTime { get { return serverTime; } }
    /// <summary>
    /// Maps the server-side deleteInitTime onto the local clock. Example: at sync the server said
    /// 10:00:00 and the client clock said 10:00:05, so a deleteInitTime of 10:30:00 becomes
    /// 10:30:05 locally and the five-second skew does not shift the countdown.
    /// </summary>
    public DateTime DeleteInitTimeClient
    {
        get
        {
            TimeSpan deltaTime = deleteInitTime - serverTime;
            deleteInitTimeForClient = clientTimeWhenSync + deltaTime;
            return deleteInitTimeForClient;
        }
    }
    /// <summary>
    /// Time left until the mapped deleteInitTime, negative once it has passed; with the previous
    /// example, a local 10:05:05 gives 25 minutes.
    /// </summary>
    public TimeSpan DeleteInitTimeRemain
    {
        get
        {
            deleteInitTimeRemain = (DeleteInitTimeClient - DateTime.UtcNow);
            return deleteInitTimeRemain;
        }
    }
    /// <summary>
    /// Same server-to-client mapping measured the other way, positive once checkTime lies in the
    /// past. Example: with serverTime 10:00:00 synced at local 10:00:05, a checkTime of 09:59:00
    /// maps to 09:59:05, so at local 10:01:05 this returns 2 minutes.
    /// </summary>
    public TimeSpan GetPassedTime(DateTime checkTime)
    {
        TimeSpan deltaTime = checkTime - serverTime;
        DateTime trueTime = clientTimeWhenSync + deltaTime;
        TimeSpan remainTime = DateTime.UtcNow - trueTime;
        return remainTime;
    }

    /// <summary>
    /// Negation of GetPassedTime; sendGiftAllOPR treats a result of zero ticks or less as the time
    /// having been reached.
    /// </summary>
    public TimeSpan GetRemainTime(DateTime checkTime)
    {
        TimeSpan deltaTime = checkTime - serverTime;
        DateTime trueTime = clientTimeWhenSync + deltaTime;
        TimeSpan remainTime = trueTime - DateTime.UtcNow;
        return remainTime;
    }

    #endregion

    #region 서버 Connection 관련 Function

    /// <summary>
    /// Shared by every instance and static helper; it stays null until SetNetConnection runs, and
    /// every request coroutine dereferences it.
    /// </summary>
    public static NetConnection GameServer { get; private set; }


    public static void SetNetConnection(NetConnection gameServer)
    {
        GameServer = gameServer;
    }

    #endregion
    /// <summary>
    /// Singleton guard: a second FriendMgr destroys its own GameObject and returns before touching
    /// any state. The first instance keeps s_Instance and the cached lists and survives scene
    /// loads.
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


        // Starting all clocks at the same instant makes the time mapping roughly an identity until
        // the first server sync. It also puts cacheTimeRecom at now, so the first recommendation
        // request is not served from the empty cache.
        serverTime = DateTime.UtcNow;
        clientTimeWhenSync = DateTime.UtcNow;
        deleteInitTime = DateTime.UtcNow;
        deleteInitTimeForClient = DateTime.UtcNow;
        cacheTimeRecom = DateTime.UtcNow;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnConnected()
    {
        DBG.Log("OnConnected, here is FriendMgr");
    }

    public void OnDisconnected(string reason)
    {
        DBG.Log("OnDisconnected, here is FriendMgr");
    }

    /// <summary>
    /// Static wait that every request coroutine yields on. It reads s_Instance, so Awake must have
    /// run. Without a loading object it defers to ResponseExtention; otherwise it runs the
    /// coroutine below through StaticCoroutine.
    /// </summary>
    public static Coroutine WaitUntilDoneWithLoadingBar(ResponseBase baseObj)
    {
        if (s_Instance.mg_NetWorkCircleLoading == null)
        {
            return ResponseExtention.WaitUntilDoneWithLoadingBar(baseObj);
        }
        else
        {
            return StaticCoroutine.StartStaticCoroutine(_WaitUntilDoneWithLoadingBar(baseObj));
        }

    }
    /// <summary>
    /// Shows the loading object, waits for the response, then hides it; the field is checked again
    /// after the wait rather than reusing the first check.
    /// </summary>
    public static IEnumerator _WaitUntilDoneWithLoadingBar(ResponseBase baseObj)
    {

        if (s_Instance.mg_NetWorkCircleLoading != null)
        {
            s_Instance.mg_NetWorkCircleLoading.SetActive(true);
        }

        yield return baseObj.WaitUntilDone();

        if (s_Instance.mg_NetWorkCircleLoading != null)
        {
            s_Instance.mg_NetWorkCircleLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Merges newList into currentList by fId: an entry with a known fId overwrites that slot,
    /// others are appended, and items that are not FriendBase are skipped. Returns the number of
    /// new items applied. Example: current [A(1), B(2)] and new [B'(2), C(3)] give [A, B', C] and
    /// return 2.
    /// </summary>
    public int UpdateFriendList(IList currentList, IList newList)
    {
        int updateCnt = 0;

        // Index of each fId in currentList, built once before merging. currentList must not hold
        // two entries with one fId, since Dictionary.Add throws on a repeated key. A fId repeated
        // in newList but absent here is appended once per occurrence.
        Dictionary<long, int> existsFriendList = new Dictionary<long, int>();
        int idx = 0;
        for (idx = 0; idx < currentList.Count; ++idx)
        {
            FriendBase fBase = currentList[idx] as FriendBase;
            if (fBase != null)
            {
                existsFriendList.Add(fBase.fId, idx);
            }
        }

        for (idx = 0; idx < newList.Count; ++idx)
        {
            FriendBase fBase = newList[idx] as FriendBase;

            if (fBase == null)
            {
                continue;
            }
            if (existsFriendList.ContainsKey(fBase.fId))
            {
                currentList[existsFriendList[fBase.fId]] = fBase;
            }
            else
            {
                currentList.Add(fBase);
            }
            updateCnt++;
        }

        return updateCnt;
    }


    /// <summary>
    /// Same merge as UpdateFriendList, limited to FriendGift items; friendGiftSyncOPR uses it for
    /// partial gift syncs.
    /// </summary>
    public int UpdateFriendGiftList(IList currentList, IList newList)
    {
        Dictionary<long, int> existsFriendList = new Dictionary<long, int>();

        int updateCnt = 0;

        int idx = 0;
        for (idx = 0; idx < currentList.Count; ++idx)
        {
            FriendGift fBase = currentList[idx] as FriendGift;
            if (fBase != null)
            {
                existsFriendList.Add(fBase.fId, idx);
            }
        }

        for (idx = 0; idx < newList.Count; ++idx)
        {
            FriendGift fGift = newList[idx] as FriendGift;

            if (fGift == null)
            {
                continue;
            }
            if (existsFriendList.ContainsKey(fGift.fId))
            {
                currentList[existsFriendList[fGift.fId]] = fGift;
            }
            else
            {
                currentList.Add(fGift);
            }
            updateCnt++;
        }

        return updateCnt;
    }

    /// <summary>
    /// Fetches three sync flags plus a server time. On success the flags overwrite the public
    /// fields. On failure the callback still runs, getting the failure code and the previously
    /// stored flags.
    /// </summary>
    public IEnumerator getSyncInfoOPR(System.Action<sbyte, eSyncFlagGlobal, eSyncFlagGlobal, eSyncFlagGlobal> delegateAction)
    {
        Response<eSyncFlagGlobal, eSyncFlagGlobal, eSyncFlagGlobal, DateTime> response = GameServer.SendOPREncrypted<eSyncFlagGlobal, eSyncFlagGlobal, eSyncFlagGlobal, DateTime>("getSyncInfoOPR");
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result4);
            myFriendSync = response.Result1;
            reqFriendSync = response.Result2;
            friendGiftSync = response.Result3;
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, myFriendSync, reqFriendSync, friendGiftSync);
        }
    }
    /// <summary>
    /// Cached result of getRecommandListOPR; RemoveFromRecommandFriend prunes it after a friend
    /// request is sent.
    /// </summary>
    List<ReqFriend> recommandFriendList = null;
    /// <summary>
    /// Local UTC instant until which the cached recommendations are served without a request.
    /// </summary>
    DateTime cacheTimeRecom = new DateTime();
    /// <summary>
    /// Cache lifetimes in minutes: 1.0 after a successful fetch, and 0.1 (6 seconds) as a cap while
    /// the cache is empty.
    /// </summary>
    float cacheMinuteRecom = 1.0f;
    float cacheMinuteRecomShortTerm = 0.1f;
    /// <summary>
    /// Time until cacheTimeRecom, clamped to zero once it has passed.
    /// </summary>
    public TimeSpan RemainCacheRecom
    {
        get
        {

            if (cacheTimeRecom > DateTime.UtcNow)
            {
                return (cacheTimeRecom - DateTime.UtcNow);
            }
            return new TimeSpan(0);
        }
    }
    public bool IsCacheRecom
    {
        get
        {

            if (cacheTimeRecom > DateTime.UtcNow)
            {
                return true;
            }
            return false;
        }
    }




    /// <summary>
    /// Serves the cached list with return code 0 while IsCacheRecom holds; otherwise it fetches. A
    /// null or empty cache first pulls the expiry down to at most 6 seconds ahead. Example: a fetch
    /// at t returns nothing, and a call at t+2s cuts the expiry from t+60s to t+8s, so a refetch
    /// comes soon rather than a minute later.
    /// </summary>
    public IEnumerator getRecommandListOPR(System.Action<sbyte, List<ReqFriend>> delegateAction)
    {
        if (recommandFriendList == null || recommandFriendList.Count == 0)
        {
            DateTime shortTerm = DateTime.UtcNow.AddMinutes(cacheMinuteRecomShortTerm);
            if (cacheTimeRecom > shortTerm)
            {
                cacheTimeRecom = shortTerm;
            }
        }
        if (IsCacheRecom)
        {
            if (delegateAction != null)
            {
                delegateAction(0, recommandFriendList);
            }
            yield break;
        }


        Response<List<ReqFriend>, DateTime> response = GameServer.SendOPREncrypted<List<ReqFriend>, DateTime>("getRecommandListOPR");
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result2);
            // A null result keeps the previous list, but the cache window below is still renewed.
            if (response.Result1 != null)
            {
                recommandFriendList = response.Result1;
            }
            cacheTimeRecom = DateTime.UtcNow.AddMinutes(cacheMinuteRecom);
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, recommandFriendList);
        }
    }


    /// <summary>
    /// Sync flags written by getSyncInfoOPR and passed to its callback.
    /// </summary>
    public eSyncFlagGlobal myFriendSync = eSyncFlagGlobal.Unknown;
    public eSyncFlagGlobal reqFriendSync = eSyncFlagGlobal.Unknown;
    public eSyncFlagGlobal friendGiftSync = eSyncFlagGlobal.Unknown;



    List<MyFriend> myFriendList = null;
    /// <summary>
    /// Full or partial sync of my friend list, where the server's echoed request type decides:
    /// AllSync, or no list yet, replaces the cache, and anything else merges into it. updateCnt
    /// stays -1 when the request fails or the list is null. Otherwise it holds the list size after
    /// a replace, or the count from UpdateFriendList after a merge.
    /// </summary>
    public IEnumerator myFriendSyncOPR(eSyncReqType syncReqType, Action<sbyte, List<MyFriend>, short, TimeSpan, int> delegateAction)
    {
        Response<List<MyFriend>, short, DateTime, DateTime, eSyncReqType> response = GameServer.SendOPREncrypted<List<MyFriend>, short, DateTime, DateTime, eSyncReqType>("myFriendSyncOPR", syncReqType);
        yield return WaitUntilDoneWithLoadingBar(response);
        int updateCnt = -1;
        if (response.IsSucceeded)
        {

            // Synced before the callback computes DeleteInitTimeRemain, so the remaining time uses
            // the new mapping.
            SyncServerTime(response.Result4);
            if (response.Result1 != null)
            {
                eSyncReqType returnReqType = response.Result5;
                if (returnReqType == eSyncReqType.AllSync || myFriendList == null)
                {
                    myFriendList = response.Result1;
                    updateCnt = myFriendList.Count;
                }
                else
                {
                    updateCnt = UpdateFriendList(myFriendList, response.Result1);
                }

                List<FriendSystem.MyFriend> theFriendList = response.Result1;
                for (int idx = 0; idx < theFriendList.Count; idx++)
                {
                    DBG.Log("[MyFriend GName] GName:" + theFriendList[idx].GName);
                }
            }
            // Delete data is taken on any success, even when the friend list itself is null.
            deleteCount = response.Result2;
            deleteInitTime = response.Result3;


        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, myFriendList, deleteCount, DeleteInitTimeRemain, updateCnt);
        }
    }
    /// <summary>
    /// Returns the cached list instance itself, null before the first sync, so later merges and
    /// removals show through it.
    /// </summary>
    public List<MyFriend> getFriendList(out short delCount, out TimeSpan delInitTimeRemain)
    {
        delCount = deleteCount;
        delInitTimeRemain = DeleteInitTimeRemain;
        return myFriendList;
    }





    List<ReqFriend> requestFriendToMeList = null;
    /// <summary>
    /// Same replace-or-merge scheme as myFriendSyncOPR, applied to requests sent to me; the update
    /// count is -1 on failure or a null list.
    /// </summary>
    public IEnumerator reqFriendSyncOPR(eSyncReqType syncReqType, System.Action<sbyte, List<ReqFriend>, int> delegateAction)
    {
        Response<List<ReqFriend>, DateTime, eSyncReqType> response = GameServer.SendOPREncrypted<List<ReqFriend>, DateTime, eSyncReqType>("reqFriendSyncOPR", syncReqType);
        yield return WaitUntilDoneWithLoadingBar(response);
        int updateCnt = -1;
        if (response.IsSucceeded)
        {

            SyncServerTime(response.Result2);

            if (response.Result1 != null)
            {
                eSyncReqType returnReqType = response.Result3;
                if (returnReqType == eSyncReqType.AllSync || requestFriendToMeList == null)
                {
                    requestFriendToMeList = response.Result1;
                    updateCnt = requestFriendToMeList.Count;
                }
                else
                {
                    updateCnt = UpdateFriendList(requestFriendToMeList, response.Result1);
                }
            }
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, requestFriendToMeList, updateCnt);
        }
    }

    public List<ReqFriend> getReqFriendList()
    {
        return requestFriendToMeList;
    }




    //---------- No Sync Action -------------------------------------------------------- 
    public IEnumerator requestFriendOPR(long targetId, System.Action<sbyte> delegateAction)
    {
        // On success the target is dropped from the recommendation cache, so a list served within
        // the cache window no longer offers them.
        Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("requestFriendOPR", targetId);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            RemoveFromRecommandFriend(targetId);
            SyncServerTime(response.Result);
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode);
        }
    }

    /// <summary>
    /// requestFriendOpr test code
    /// </summary>
    /// <param name="requesterId"></param>
    /// <param name="targetId"></param>
    /// <returns></returns>
    public IEnumerator requestFriendOPRTEST(long requesterId, long targetId)
    {
        // Sends both ids; only the server time is used from the reply, and no callback is offered.
        Response<DateTime> response = GameServer.SendOPREncrypted<DateTime>("requestFriendOPRTEST", requesterId, targetId);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result);
        }
    }








    //---------- Gift -------------------------------------------------------- 	
    List<FriendGift> friendGiftList = null;

    public List<FriendGift> getFriendGiftList()
    {
        return friendGiftList;
    }



    /// <summary>
    /// Replace-or-merge sync of received gifts, with the same rules and -1 update count as
    /// myFriendSyncOPR.
    /// </summary>
    public IEnumerator friendGiftSyncOPR(eSyncReqType syncReqType, System.Action<sbyte, List<FriendGift>, int> delegateAction)
    {
        Response<List<FriendGift>, DateTime, eSyncReqType> response = GameServer.SendOPREncrypted<List<FriendGift>, DateTime, eSyncReqType>("friendGiftSyncOPR", syncReqType);
        yield return WaitUntilDoneWithLoadingBar(response);

        int updateCnt = -1;
        if (response.IsSucceeded)
        {

            SyncServerTime(response.Result2);
            if (response.Result1 != null)
            {
                eSyncReqType returnReqType = response.Result3;
                if (returnReqType == eSyncReqType.AllSync || friendGiftList == null)
                {
                    friendGiftList = response.Result1;
                    updateCnt = friendGiftList.Count;
                }
                else
                {
                    updateCnt = UpdateFriendGiftList(friendGiftList, response.Result1);
                }
            }
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, friendGiftList, updateCnt);
        }
    }

    /// <summary>
    /// Picks every cached friend whose sendTime, mapped to the local clock, is now or earlier. It
    /// then runs the list overload as a nested coroutine. Needs a loaded myFriendList and an active
    /// component, since StartCoroutine is an instance call.
    /// </summary>
    public IEnumerator sendGiftAllOPR(int vnum, System.Action<sbyte, List<MyFriend>> delegateAction)
    {

        List<long> targetIds = new List<long>();
        for (int idx = 0; idx < myFriendList.Count; idx++)
        {

            if (GetRemainTime(myFriendList[idx].sendTime).Ticks <= 0)
            {
                targetIds.Add(myFriendList[idx].fId);
            }
        }
        yield return StartCoroutine(sendGiftAllOPR(targetIds, vnum, delegateAction));
    }



    /// <summary>
    /// Sends one request per id in order, each waiting for the previous one. Stops at the first
    /// failure and reports its code along with the friends updated so far; errorCode stays 0 when
    /// all succeed. The clock is synced only on the first and last reply, which for a single id is
    /// the same reply.
    /// </summary>
    public IEnumerator sendGiftAllOPR(List<long> targetIds, int vnum, System.Action<sbyte, List<MyFriend>> delegateAction)
    {
        List<MyFriend> retList = new List<MyFriend>();
        sbyte errorCode = 0;
        for (int i = 0; i < targetIds.Count; i++)
        {
            Response<MyFriend, DateTime> response = GameServer.SendOPREncrypted<MyFriend, DateTime>("sendGiftOPR", targetIds[i], vnum);
            yield return WaitUntilDoneWithLoadingBar(response);
            if (response.IsSucceeded)
            {
                if (i == 0 || i == targetIds.Count - 1)
                {
                    SyncServerTime(response.Result2);
                }
                if (response.Result1 != null)
                {
                    MyFriend friend = response.Result1;
                    // Updates the cached friend in place; a friend missing from the cache is still
                    // returned through retList.
                    RefreshFriend(friend);
                    retList.Add(friend);
                }
            }
            else
            {
                errorCode = response.ReturnCode;
                break;
            }
        }
        if (delegateAction != null)
        {
            delegateAction(errorCode, retList);
        }
    }


    public IEnumerator sendGiftOPR(long targetId, int vnum, System.Action<sbyte, MyFriend> delegateAction)
    {
        Response<MyFriend, DateTime> response = GameServer.SendOPREncrypted<MyFriend, DateTime>("sendGiftOPR", targetId, vnum);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result2);

            if (response.Result1 != null) //클라가 별도로 요청하지 않는이상 내려올 전체리스트에 나도 포함되어있기때문에 그냥 Refresh만 한다.
            {
                MyFriend friend = response.Result1;
                RefreshFriend(friend);
            }

            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result1);
            }
        }
        else
        {
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null);
            }
        }
    }

    public IEnumerator sendGiftOPRTest(long targetId, int vnum)
    {
        Response<MyFriend, DateTime> response = GameServer.SendOPREncrypted<MyFriend, DateTime>("sendGiftOPRTest", targetId, vnum);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded && response.Result1 != null)
        {
        }
    }

    //------------------------
    public IEnumerator takeGiftAllOPR(System.Action<sbyte, List<FriendGift>, List<FriendGift>> delegateAction)
    {
        //(1)받을 수 있는 선물 갯수만큼 (여기선 다. )

        List<long> targetIds = new List<long>();
        // Ids are copied first because each success removes a gift from friendGiftList, which
        // would shift indexes if that list were walked during the requests.
        for (int idx = 0; idx < friendGiftList.Count; idx++)
        {
            targetIds.Add(friendGiftList[idx].fId);
        }

        yield return StartCoroutine(takeGiftAllOPR(targetIds, delegateAction));
    }


    /// <summary>
    /// Sequential like the send loop: each success removes every cached gift with the returned fId,
    /// and the first failure stops the loop. The callback gets the gifts taken so far and the
    /// remaining cache.
    /// </summary>
    public IEnumerator takeGiftAllOPR(List<long> targetIds, System.Action<sbyte, List<FriendGift>, List<FriendGift>> delegateAction)
    {
        List<FriendGift> retList = new List<FriendGift>();
        sbyte errorCode = 0;

        for (int i = 0; i < targetIds.Count; i++)
        {
            Response<FriendGift> response = GameServer.SendOPREncrypted<FriendGift>("takeGiftOPR", targetIds[i]);
            yield return WaitUntilDoneWithLoadingBar(response);
            if (response.IsSucceeded)
            {
                RemoveFromFriendGift(response.Result.fId);
                retList.Add(response.Result);
            }
            else
            {
                errorCode = response.ReturnCode;
                break;
            }
        }
        if (delegateAction != null)
        {
            delegateAction(errorCode, retList, friendGiftList);
        }
    }

    /// <summary>
    /// Single-gift version; the callback always gets the current cache, with a null gift on
    /// failure.
    /// </summary>
    public IEnumerator takeGiftOPR(long targetId, System.Action<sbyte, FriendGift, List<FriendGift>> delegateAction)
    {
        Response<FriendGift> response = GameServer.SendOPREncrypted<FriendGift>("takeGiftOPR", targetId);
        yield return WaitUntilDoneWithLoadingBar(response);

        if (response.IsSucceeded)
        {
            RemoveFromFriendGift(response.Result.fId);
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result, friendGiftList);
            }
        }
        else
        {
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, friendGiftList);
            }
        }
    }




    /// <summary>
    /// Walks backward so RemoveAt does not skip the element that slides into the freed slot, and
    /// removes every entry with the id. The other Remove methods follow the same pattern.
    /// </summary>
    public void RemoveFromRecommandFriend(long targetId)
    {
        if (recommandFriendList == null)
        {
            return;
        }
        for (int i = recommandFriendList.Count - 1; i >= 0; i--)
        {
            if (recommandFriendList[i].fId == targetId)
            {
                recommandFriendList.RemoveAt(i);
            }
        }
    }


    public void RemoveFromFriendGift(long targetId)
    {
        if (friendGiftList == null)
        {
            return;
        }
        for (int i = friendGiftList.Count - 1; i >= 0; i--)
        {
            if (friendGiftList[i].fId == targetId)
            {
                friendGiftList.RemoveAt(i);
            }
        }
    }

    //--------------------


    public void RemoveFromRequestFriend(long fId)
    {
        if (requestFriendToMeList == null)
        {
            return;
        }
        for (int i = requestFriendToMeList.Count - 1; i >= 0; i--)
        {
            if (requestFriendToMeList[i].fId == fId)
            {
                requestFriendToMeList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Inserts or replaces one friend by fId, creating the list if needed. A non-MyFriend argument
    /// is converted through the copy constructor, so it carries only FriendBase fields. The scan
    /// runs from the end, so only the last matching entry is replaced before returning.
    /// </summary>
    public void AddToFriendList(FriendBase friendArg)
    {
        if (myFriendList == null)
        {
            DBG.Log("My Friend list is NULL. I'll Make empty List.");
            myFriendList = new List<MyFriend>();
        }
        MyFriend friend = friendArg as MyFriend;
        if (friend == null)
        {
            friend = new MyFriend(friendArg);
        }
        for (int i = myFriendList.Count - 1; i >= 0; i--)
        {
            if (myFriendList[i].fId == friend.fId)
            {
                myFriendList[i] = friend;
                return;
            }
        }
        myFriendList.Add(friend);
    }

    public void RemoveFromMyFriend(MyFriend friend)
    {
        if (myFriendList == null)
        {
            return;
        }
        for (int i = myFriendList.Count - 1; i >= 0; i--)
        {
            if (myFriendList[i].fId == friend.fId)
            {
                myFriendList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Unlike AddToFriendList, this replaces every matching entry and never appends, so a friend
    /// not in the cache is ignored.
    /// </summary>
    public void RefreshFriend(MyFriend friend)
    {
        if (myFriendList == null)
        {
            return;
        }
        for (int i = myFriendList.Count - 1; i >= 0; i--)
        {
            if (myFriendList[i].fId == friend.fId)
            {
                myFriendList[i] = friend;
            }
        }
    }



    /// <summary>
    /// Success moves the friend from the request cache into my friend list. On failure code 3 the
    /// pending request for targetId is dropped locally as well; other codes leave the caches alone.
    /// The callback gets both lists either way.
    /// </summary>
    public IEnumerator acceptFriendOPR(long targetId, System.Action<sbyte, MyFriend, List<ReqFriend>, List<MyFriend>> delegateAction)
    {
        Response<MyFriend> response = GameServer.SendOPREncrypted<MyFriend>("acceptFriendOPR", targetId);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            if (response.Result != null)
            {
                RemoveFromRequestFriend(response.Result.fId);
                AddToFriendList(response.Result);
            }

            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result, requestFriendToMeList, myFriendList);
            }
        }
        else
        {
            if (response.ReturnCode == 3)
            {
                RemoveFromRequestFriend(targetId);
            }

            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, requestFriendToMeList, myFriendList);
            }
        }
    }

    /// <summary>
    /// Removes the request by the fId the server returned rather than by targetId, and skips
    /// removal when the result is null.
    /// </summary>
    public IEnumerator rejectFriendOPR(long targetId, System.Action<sbyte, ReqFriend, List<ReqFriend>> delegateAction)
    {
        Response<ReqFriend> response = GameServer.SendOPREncrypted<ReqFriend>("rejectFriendOPR", targetId);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            if (response.Result != null)
            {
                RemoveFromRequestFriend(response.Result.fId);
            }
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result, requestFriendToMeList);
            }
        }
        else
        {

            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, requestFriendToMeList);
            }
        }
    }


    /// <summary>
    /// The two values must be captured together because every mapped time depends on the pair;
    /// callers sync before reading the remaining-time properties.
    /// </summary>
    public void SyncServerTime(DateTime serverTime)
    {
        this.serverTime = serverTime;
        this.clientTimeWhenSync = DateTime.UtcNow;
    }
    //------------------------

    public delegate void Action<T1, T2, T3, T4, T5>(T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

    /// <summary>
    /// The five-argument Action here resolves to the nested delegate declared above. Success
    /// updates the delete data and then syncs the clock, so DeleteInitTimeRemain in the callback
    /// uses fresh values. On failure the callback gets the last stored delete data.
    /// </summary>
    public IEnumerator deleteFriendOPR(long targetId, Action<sbyte, MyFriend, short, TimeSpan, List<MyFriend>> delegateAction)
    {
        Response<MyFriend, short, DateTime, DateTime> response = GameServer.SendOPREncrypted<MyFriend, short, DateTime, DateTime>("deleteFriendOPR", targetId);
        yield return WaitUntilDoneWithLoadingBar(response);
        if (response.IsSucceeded)
        {
            if (response.Result1 != null)
            {
                RemoveFromMyFriend(response.Result1);
            }
            deleteCount = response.Result2;
            deleteInitTime = response.Result3;
            SyncServerTime(response.Result4);

            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result1, deleteCount, DeleteInitTimeRemain, myFriendList);
            }
        }
        else
        {
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, deleteCount, DeleteInitTimeRemain, myFriendList);
            }
        }
    }
    /// <summary>
    /// Set by the first Awake; the static members read it without a null check.
    /// </summary>
    public static FriendMgr s_Instance = null;
}
