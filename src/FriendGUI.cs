/*
 * Handles the results of friend-system server operations and stays alive across scene loads. Every
 * handler first logs success when the return code is zero and failure otherwise, then logs its
 * payload. The friend-list, incoming-request and gift-list handlers turn their update count into a
 * public status string. The recommend, accept, reject, delete and take-gift handlers copy the
 * lists they receive into private fields. The handlers share no call order: each one only
 * overwrites the fields it owns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FriendGUI : MonoBehaviour {

    /// <summary>
    /// Overwritten by the accept and delete handlers with the friend list they receive, so a null
    /// from either leaves this null.
    /// </summary>
    private List<FriendSystem.MyFriend> myFriendListRecv;

    /// <summary>
    /// Set only by the accept and reject handlers; the request-list handler updates its status text
    /// but leaves this field alone.
    /// </summary>
    private List<FriendSystem.ReqFriend> requestFriendToMeListRecv;
    /// <summary>
    /// Set only by the recommend handler, before its null check, so a null response clears any
    /// earlier list.
    /// </summary>
    private List<FriendSystem.ReqFriend> recommandFriendListRecv;

    /// <summary>
    /// Holds the gifts left after a take-gift response; the gift-list handler does not write here.
    /// </summary>
    private List<FriendSystem.FriendGift> friendGiftListRecv;

    /// <summary>
    /// Empty until the first response. Then either "(SyncFail:code)" when updateCnt is negative or
    /// "(UpdateCnt:n / count)"; for example, updateCnt 3 with a 10-entry list gives "(UpdateCnt:3 /
    /// 10)".
    /// </summary>
    public string friendListStatus = string.Empty;
    public string reqFriendListStatus = string.Empty;
    public string friendGiftListStatus = string.Empty;

    /// <summary>
    /// -1 means no delete response has arrived yet; the delete handler replaces it with the
    /// server's short count, widened to int.
    /// </summary>
    private int deleteCountRecv = -1;

    void Awake()
    {
        // Keeps this component and its stored results and status strings when a new scene loads.
        DontDestroyOnLoad(this);
    }

	// Use this for initialization
	void Start () {
	
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only logs: the three sync flags are written out whatever the return code.
    /// </summary>
    public void sample_getSyncInfoOPRDelegate(sbyte returnCode, eSyncFlagGlobal myFriendSync, eSyncFlagGlobal reqFriendSync, eSyncFlagGlobal friendGiftSync)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getSyncInfoOPR] Success ");
        }
        else
        {
            DBG.Log("[getSyncInfoOPR] response FAIL. returnCode : " + returnCode);
        }

        DBG.Log("[getSyncInfoOPR] myFriendSync : " + myFriendSync);
        DBG.Log("[getSyncInfoOPR] reqFriendSync : " + reqFriendSync);
        DBG.Log("[getSyncInfoOPR] friendGiftSync : " + friendGiftSync);
    }

    /// <summary>
    /// The status is chosen from updateCnt, not returnCode, so a failed return code with a
    /// non-negative updateCnt still shows an update count. The list, the delete count and the reset
    /// time are logged only, not stored.
    /// </summary>
    public void sample_getFriendListOPRDelegate(sbyte returnCode, List<FriendSystem.MyFriend> friendList, short deleteCount, TimeSpan remainDelCountInitTime, int updateCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getFriendListOPR] Success ");
        }
        else
        {
            DBG.Log("[getFriendListOPR] response FAIL. returnCode : " + returnCode);
        }

        DBG.Log("[getFriendListOPR] deleteRemainCount : " + deleteCount);
        DBG.Log("[getFriendListOPR] DeleteInitRemain : " + remainDelCountInitTime);
        if (updateCnt < 0)
        {
            friendListStatus = string.Format("(SyncFail:{0})", returnCode);
        }
        else
        {
            // A null list counts as 0, so updateCnt 0 with no list reads "(UpdateCnt:0 / 0)".
            friendListStatus = string.Format("(UpdateCnt:{0} / {1})", updateCnt, null == friendList ? 0 : friendList.Count);
        }

        if (null == friendList)
        {
            DBG.Log("[getFriendListOPR] FriendResult is NULL");
        }
        else
        {
            DBG.Log("[getFriendListOPR] FriendResult Total Count : " + friendList.Count);
        }
    }

    public void sample_getRecommandListOPRDelegate(sbyte returnCode, List<FriendSystem.ReqFriend> friendList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getRecommandListOPR] Success! ");
        }
        else
        {
            DBG.Log("[getRecommandListOPR] response FAIL. returnCode : " + returnCode);
        }

        recommandFriendListRecv = friendList;
        if (null == friendList)
        {
            DBG.Log("[getRecommandListOPR] RecommandResult is NULL");
        }
        else
        {
            DBG.Log("[getRecommandListOPR] RecommandResult Total Count : " + friendList.Count);
            // Each recommended entry logs its own details through printLog.
            for (int i = 0; i < friendList.Count; ++i)
            {
                friendList[i].printLog();
            }
        }
    }

    /// <summary>
    /// Builds the same status format as the friend-list handler, from the same updateCnt rule, into
    /// reqFriendListStatus.
    /// </summary>
    public void sample_getReqFriendListOPRDelegate(sbyte returnCode, List<FriendSystem.ReqFriend> friendList, int updateCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getReqFriendListOPR] Success! ");
        }
        else
        {
            DBG.Log("[getReqFriendListOPR] response FAIL. returnCode : " + returnCode);
        }

        if (updateCnt < 0)
        {
            reqFriendListStatus = string.Format("(SyncFail:{0})", returnCode);
        }
        else
        {
            reqFriendListStatus = string.Format("(UpdateCnt:{0} / {1})", updateCnt, null == friendList ? 0 : friendList.Count);
        }

        if (null == friendList)
        {
            DBG.Log("[getReqFriendListOPR] ReqFriendResult is NULL");
        }
        else
        {
            DBG.Log("[getReqFriendListOPR] ReqFriendResult Total Count : " + friendList.Count);
        }
    }

    /// <summary>
    /// Reports only a return code, so logging it is all this handler does.
    /// </summary>
    public void sample_requestFriendOPRDelegate(sbyte returnCode)
    {
        if (returnCode == 0)
        {
            DBG.Log("[requestFriendOPR] Success! ");
        }
        else
        {
            DBG.Log("[requestFriendOPR] response FAIL. returnCode : " + returnCode);
        }
    }

    public void sample_acceptFriendOPRDelegate(sbyte returnCode, FriendSystem.MyFriend friend, List<FriendSystem.ReqFriend> reqFriendList, List<FriendSystem.MyFriend> myFriendList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[acceptFriendOPR] Success! ");
        }
        else
        {
            DBG.Log("[acceptFriendOPR] response FAIL. returnCode : " + returnCode);
        }

        // Both lists are stored even when the return code signals failure, replacing whatever was
        // held before.
        requestFriendToMeListRecv = reqFriendList;
        myFriendListRecv = myFriendList;

        if (null == friend)
        {
            DBG.Log("[acceptFriendOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[acceptFriendOPR] Success. accept Id : " + friend.fId);
        }
    }

    public void sample_rejectFriendOPRDelegate(sbyte returnCode, FriendSystem.ReqFriend friend, List<FriendSystem.ReqFriend> reqFriendList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[rejectFriendOPR] Success! ");
        }
        else
        {
            DBG.Log("[rejectFriendOPR] response FAIL. returnCode : " + returnCode);
        }

        // The remaining request list is stored before the rejected entry is checked, regardless of
        // the return code.
        requestFriendToMeListRecv = reqFriendList;

        if (null == friend)
        {
            DBG.Log("[rejectFriendOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[rejectFriendOPR] Success. reject Id : " + friend.fId);
        }
    }

    public void sample_deleteFriendOPRDelegate(sbyte returnCode, FriendSystem.MyFriend friend, short deleteCount, TimeSpan remainDelCountInitTime, List<FriendSystem.MyFriend> myFriendList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[deleteFriendOPR] Success! ");
        }
        else
        {
            DBG.Log("[deleteFriendOPR] response FAIL. returnCode : " + returnCode);
        }

        DBG.Log("[deleteFriendOPR] deleteRemainCount : " + deleteCount);
        DBG.Log("[getFriendListOPR] DeleteInitRemain : " + remainDelCountInitTime);
        // The friend list and the remaining delete count are both stored whatever the return code,
        // so a failed delete can reset deleteCountRecv.
        myFriendListRecv = myFriendList;
        deleteCountRecv = deleteCount;

        if (null == friend)
        {
            DBG.Log("[deleteFriendOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[deleteFriendOPR] Success. delete Id : " + friend.fId);
        }
    }

    /// <summary>
    /// Uses the same negative-updateCnt rule as the other list handlers and writes the result into
    /// friendGiftListStatus.
    /// </summary>
    public void sample_getFriendGiftListOPRDelegate(sbyte returnCode, List<FriendSystem.FriendGift> friendGiftList, int updateCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getFriendGiftListOPR] Success ");
        }
        else
        {
            DBG.Log("[getFriendGiftListOPR] response FAIL. returnCode : " + returnCode);
        }

        if (updateCnt < 0)
        {
            friendGiftListStatus = string.Format("(SyncFail:{0})", returnCode);
        }
        else
        {
            friendGiftListStatus = string.Format("(UpdateCnt:{0} / {1})", updateCnt, null == friendGiftList ? 0 : friendGiftList.Count);
        }

        if (null == friendGiftList)
        {
            DBG.Log("[getFriendGiftListOPR] FriendGiftResult is NULL");
        }
        else
        {
            DBG.Log("[getFriendGiftListOPR] FriendGiftResult Total Count : " + friendGiftList.Count);
        }
    }

    /// <summary>
    /// Nothing is stored; a non-null friend has its id and full details logged.
    /// </summary>
    public void sample_sendGiftOPRDelegate(sbyte returnCode, FriendSystem.MyFriend friend)
    {
        if (returnCode == 0)
        {
            DBG.Log("[sendGiftOPR] Success! ");
        }
        else
        {
            DBG.Log("[sendGiftOPR] response FAIL. returnCode : " + returnCode);
        }

        if (null == friend)
        {
            DBG.Log("[sendGiftOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[sendGiftOPR] Success. sendGift Id : " + friend.fId);
            friend.printLog();
        }
    }

    public void sample_takeGiftOPRDelegate(sbyte returnCode, FriendSystem.FriendGift friendGiftTaken, List<FriendSystem.FriendGift> friendGiftListRemain)
    {
        if (returnCode == 0)
        {
            DBG.Log("[takeGiftOPR] Success! ");
        }
        else
        {
            DBG.Log("[takeGiftOPR] response FAIL. returnCode : " + returnCode);
        }

        // The remaining gifts replace the stored list before the taken gift is checked, so a
        // failed or null response still overwrites it.
        friendGiftListRecv = friendGiftListRemain;
        
        if (null == friendGiftTaken)
        {
            DBG.Log("[takeGiftOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[takeGiftOPR] TakeGift Success. takenGift Id : " + friendGiftTaken.fId);
        }
    }
}
