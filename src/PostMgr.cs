using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Locus.NetMessage;
using Lidgren.Network;
using PostSystem;

/// <summary>
/// Client cache of the mail list. The list is null until its first successful sync. Server
/// timestamps are converted to the client clock for the mail timers.
/// </summary>
public class PostMgr : MonoBehaviour
{
    #region 시간 동기화

    private DateTime serverTime;
    private DateTime clientTimeWhenSync;

    public TimeSpan GetRemainTime(DateTime checkTime)
    {
        TimeSpan deltaTime = checkTime - serverTime;
        DateTime trueTime = clientTimeWhenSync + deltaTime;
        TimeSpan remainTime = trueTime - DateTime.UtcNow;
        return remainTime;
    }

    public void SyncServerTime(DateTime serverTime)
    {
        this.serverTime = serverTime;
        this.clientTimeWhenSync = DateTime.UtcNow;
    }

    #endregion

    #region 서버 Connection 관련 Function

    public static NetConnection GameServer { get; private set; }

    public static void SetNetConnection(NetConnection gameServer)
    {
        GameServer = gameServer;
    }

    #endregion

    void Awake()
    {
        if (s_Instance != null && s_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        s_Instance = this;
        DontDestroyOnLoad(this);

        serverTime = DateTime.UtcNow;
        clientTimeWhenSync = DateTime.UtcNow;
    }

    /// <summary>
    /// Unknown until getSyncInfoPostOPR succeeds.
    /// </summary>
    public eSyncFlagGlobal postSync = eSyncFlagGlobal.Unknown;

    /// <summary>
    /// postCnt is the number of mails waiting on the server, 0 on failure.
    /// </summary>
    public IEnumerator getSyncInfoPostOPR(Action<sbyte, eSyncFlagGlobal, int> delegateAction)
    {
        Response<eSyncFlagGlobal, int, DateTime> response = GameServer.SendOPREncrypted<eSyncFlagGlobal, int, DateTime>("getSyncInfoPostOPR");
        yield return response.WaitUntilDoneWithLoadingBar();
        int postCnt = 0;
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result3);
            postSync = response.Result1;
            postCnt = response.Result2;
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, postSync, postCnt);
        }
    }

    List<Post> postList = null;

    /// <summary>
    /// Replaces the cached list on AllSync or when nothing is cached yet; otherwise merges the
    /// changed mails and removes the deleted ones. updateCnt and deleteCnt stay -1 when the request
    /// fails or returns no list.
    /// </summary>
    public IEnumerator postSyncOPR(eSyncReqType syncReqType, Action<sbyte, List<Post>, int, int> delegateAction)
    {
        Response<List<Post>, List<long>, DateTime, eSyncReqType> response = GameServer.SendOPREncrypted<List<Post>, List<long>, DateTime, eSyncReqType>("postSyncOPR", syncReqType);
        yield return response.WaitUntilDoneWithLoadingBar();
        int updateCnt = -1;
        int deleteCnt = -1;
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result3);
            if (response.Result1 != null)
            {
                if (response.Result4 == eSyncReqType.AllSync || postList == null)
                {
                    postList = response.Result1;
                    updateCnt = postList.Count;
                }
                else
                {
                    updateCnt = UpdatePostList(postList, response.Result1);
                }
            }
            if (response.Result2 != null)
            {
                deleteCnt = 0;
                for (int idx = 0; idx < response.Result2.Count; idx++)
                {
                    deleteCnt += RemoveFromPostList(response.Result2[idx]);
                }
            }
        }
        if (delegateAction != null)
        {
            delegateAction(response.ReturnCode, postList, updateCnt, deleteCnt);
        }
    }

    /// <summary>
    /// Merges newList into currentList by postNo: a match is replaced in place, otherwise the mail
    /// is appended. Returns how many mails were applied.
    /// </summary>
    public int UpdatePostList(List<Post> currentList, List<Post> newList)
    {
        int updateCnt = 0;
        for (int idx = 0; idx < newList.Count; ++idx)
        {
            int found = currentList.FindIndex(x => x.postNo == newList[idx].postNo);
            if (found >= 0)
            {
                currentList[found] = newList[idx];
            }
            else
            {
                currentList.Add(newList[idx]);
            }
            updateCnt++;
        }
        return updateCnt;
    }

    public int RemoveFromPostList(long postNo)
    {
        if (postList == null)
        {
            return 0;
        }
        return postList.RemoveAll(x => x.postNo == postNo);
    }

    /// <summary>
    /// The taken mail stays in the list with bTakeAttach set, so it can be deleted afterwards. On
    /// failure the callback gets a null mail and no items.
    /// </summary>
    public IEnumerator takePostOPR(long postNo, Action<sbyte, Post, List<Post>, List<SvrRewardItem>> delegateAction)
    {
        Response<Post, List<SvrRewardItem>, DateTime> response = GameServer.SendOPREncrypted<Post, List<SvrRewardItem>, DateTime>("takePostOPR", postNo);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result3);
            if (response.Result1 != null && postList != null)
            {
                UpdatePostList(postList, new List<Post>() { response.Result1 });
            }
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result1, postList, response.Result2);
            }
        }
        else
        {
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, postList, null);
            }
        }
    }

    public IEnumerator deletePostOPR(long postNo, Action<sbyte, Post, List<Post>> delegateAction)
    {
        Response<Post, DateTime> response = GameServer.SendOPREncrypted<Post, DateTime>("deletePostOPR", postNo);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            SyncServerTime(response.Result2);
            if (response.Result1 != null)
            {
                RemoveFromPostList(response.Result1.postNo);
            }
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, response.Result1, postList);
            }
        }
        else
        {
            if (delegateAction != null)
            {
                delegateAction(response.ReturnCode, null, postList);
            }
        }
    }

    /// <summary>
    /// Set by the first Awake.
    /// </summary>
    public static PostMgr s_Instance = null;
}
