using System.Collections.Generic;
using UnityEngine;
using PostSystem;

/// <summary>
/// Receives the results of the mail operations and logs each one. It keeps a short status text for
/// the mail list.
/// </summary>
public class PostGUI : MonoBehaviour {

    public string postListStatus = string.Empty;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void sample_getSyncInfoPostOPRDelegate(sbyte returnCode, eSyncFlagGlobal postSync, int postCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getSyncInfoPostOPR] Success ");
        }
        else
        {
            DBG.Log("[getSyncInfoPostOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        DBG.Log("[getSyncInfoPostOPR] postSync : " + postSync + " postCnt : " + postCnt);
    }

    public void sample_getPostListOPRDelegate(sbyte returnCode, List<Post> postList, int updateCnt, int deleteCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getPostListOPR] Success ");
        }
        else
        {
            DBG.Log("[getPostListOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        if (updateCnt < 0)
        {
            postListStatus = string.Format("(SyncFail:{0})", returnCode);
        }
        else
        {
            postListStatus = string.Format("(UpdateCnt:{0} DeleteCnt:{1} / {2})", updateCnt, deleteCnt, null == postList ? 0 : postList.Count);
        }

        if (null == postList)
        {
            DBG.Log("[getPostListOPR] PostResult is NULL");
        }
        else
        {
            DBG.Log("[getPostListOPR] PostResult Total Count : " + postList.Count);
        }
    }

    public void sample_takePostOPRDelegate(sbyte returnCode, Post postTaken, List<Post> postList, List<SvrRewardItem> itemList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[takePostOPR] Success! ");
        }
        else
        {
            DBG.Log("[takePostOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        if (null == postTaken)
        {
            DBG.Log("[takePostOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[takePostOPR] TakePost Success. takenPost Id : " + postTaken.postNo + " itemCount : " + itemList.Count);
        }
    }

    public void sample_deletePostOPRDelegate(sbyte returnCode, Post post, List<Post> postList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[deletePostOPR] Success! ");
        }
        else
        {
            DBG.Log("[deletePostOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        if (null == post)
        {
            DBG.Log("[deletePostOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[deletePostOPR] Success. delete Id : " + post.postNo);
        }
    }
}
