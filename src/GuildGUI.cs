/*
 * Receives the results of guild server operations and keeps the latest of each in fields on a
 * component that survives scene loads. Each callback turns a nonzero returnCode into a
 * GuildErrorCode name for the log, then usually stores the returned data whatever the outcome.
 * Later callbacks (cancel, accept, reject, kick, leave, delete, hand-over, meeting) only change
 * what earlier fetch callbacks cached, so those fetches must come first. A join that the server
 * marks as auto-joined starts GuildMgr.s_Instance.getMyGuildOPR, which sends its result back into
 * sample_getMyGuildOPRDelegate.
 */
using GuildSystem;
using LeagueSystem;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

// Main 테스트 용도의 GUI
public class GuildGUI : MonoBehaviour {
#region Values for Test

    // Recommand 결과
    List<Guild> recommandGuildListRecv;
    bool bShowRecomGuild = true;

    // Guild Request 결과
    List<Guild> requestGuildListRecv;
    bool bShowReqGuild = true;

    // Guild Search 결과
    Guild otherGuildRecv;
    /// <summary>
    /// Set by sample_getGuildMemberOPRDelegate alongside otherGuildRecv from
    /// sample_getGuildOPRDelegate.
    /// </summary>
    List<GuildUserInfo> otherGuildUserInfoListRecv;
    bool bShowOtherGuild = true;

    // MyGuild 결과
    Guild myGuildRecv;
    /// <summary>
    /// Filled by sample_getMyGuildMemberOPRDelegate, pruned by a successful kick and set to null by
    /// a successful leave.
    /// </summary>
    List<GuildUserInfo> myGuildUserInfoListRecv;
    bool bShowMyGuild = true;

    /// <summary>
    /// Filled by sample_getReqGuildMemberOPRDelegate; a successful accept or reject removes the
    /// matching user from it.
    /// </summary>
    List<GuildUserInfo> requestGuildUserInfoListRecv;
    bool bShowReqGuildMember = true;

    /// <summary>
    /// Text inputs kept as strings with defaults; guildIdStr is emptied whenever my guild is
    /// fetched or created.
    /// </summary>
    string targetIdStr = "100";
    string guildIdStr = "1";
    string guildName = "guild1";
    bool bAutoJoin = true;
    string guildMarkStr = "2";
    string joinLevelStr = "1";

    string testAddGuildCntStr = "1";
#endregion

#region GUI Function
    protected void Awake() {
        // Keeps this component and every cached result alive across scene loads.
        DontDestroyOnLoad(this);
    }

    protected void Start () {
	
	}
	
	protected void Update () {
	
	}
#endregion

#region Response Delegate
    public void sample_getRecommandGuildListOPRDelegate(sbyte returnCode, List<Guild> guildList) {

        if (returnCode == 0) {
            DBG.Log("[getRecommandGuildListOPR] Success! ");
        }
        else {
            DBG.Log("[getRecommandGuildListOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }

        // The assignment comes before the null check, so a failed or empty reply still replaces
        // the previous recommendation list, possibly with null.
        recommandGuildListRecv = guildList;

        if (guildList == null) {
            DBG.Log("[getRecommandGuildListOPR] RecommandResult is NULL");
            return;
        }

        DBG.Log("[getRecommandGuildListOPR] RecommandResult Total Count : " + guildList.Count);
    }

    public void sample_getGuildOPRDelegate(sbyte returnCode, Guild otherGuild) {
        if (returnCode == 0) {
            DBG.Log("[getGuildOPR] Success! ");
        }
        else {
            DBG.Log("[getGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        otherGuildRecv = otherGuild;
    }

    public void sample_getMyGuildOPRDelegate(sbyte returnCode, Guild myGuild) {
        if (returnCode == 0) {
            DBG.Log("[getMyGuildOPR] Success! ");
        }
        else {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        // Runs whatever the return code, so even a failed fetch clears the guild id text and
        // overwrites myGuildRecv.
        guildIdStr = string.Empty;
        myGuildRecv = myGuild;
    }

    public void sample_getMyGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList) {
        if (returnCode == 0) {
            // Null and empty lists are both reported as "No one found", but the list is stored
            // exactly as received.
            if (guildUserInfoList == null || guildUserInfoList.Count == 0) {
                DBG.Log("[getMyGuildMemberOPR] Success! But No one found.");
            }
            else {
                DBG.Log("[getMyGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }
        }
        else {
            DBG.Log("[getMyGuildMemberOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        myGuildUserInfoListRecv = guildUserInfoList;
    }

    public void sample_getGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList) {
        if (returnCode == 0) {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0) {
                DBG.Log("[getGuildMemberOPR] Success! But No one found.");
            }
            else {
                DBG.Log("[getGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }
        }
        else {
            DBG.Log("[getGuildMemberOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        otherGuildUserInfoListRecv = guildUserInfoList;
    }

    public void sample_getReqGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList) {
        if (returnCode == 0) {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0) {
                DBG.Log("[getReqGuildMemberOPR] Success! But No one found.");
            }
            else {
                DBG.Log("[getReqGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }
        }
        else {
            DBG.Log("[getReqGuildMemberOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        requestGuildUserInfoListRecv = guildUserInfoList;
    }

    public void sample_getRequestGuildOPRDelegate(sbyte returnCode, List<Guild> guildList) {
        if (returnCode == 0) {
            if (guildList == null || guildList.Count == 0) {
                DBG.Log("[getRequestGuildOPR] Success! But No guild found.");
            }
            else {
                DBG.Log("[getRequestGuildOPR] Success! Count : " + guildList.Count);
            }
        }
        else {
            DBG.Log("[getRequestGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }

        // As with recommendations, the cache is overwritten before the null check, so a null reply
        // also clears it.
        requestGuildListRecv = guildList;

        if (guildList == null) {
            DBG.Log("[getRequestGuildOPR] ReqGuildResult is NULL");
            return;
        }

        DBG.Log("[getRequestGuildOPR] ReqGuildResult Total Count : " + guildList.Count);
    }

    public void sample_createGuildOPRDelegate(sbyte returnCode, Guild myGuild,int iGold) {
        if (returnCode == 0) {
            // GId is read from myGuild only on success; the failure branch never touches it.
            DBG.Log("[createGuildOPR] Success! new Guild Id : " + myGuild.GId);
        }
        else {
            DBG.Log("[createGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
        guildIdStr = string.Empty;
        myGuildRecv = myGuild;
    }

    public void sample_updateGuildInfoOPRDelegate(sbyte returnCode, Guild myGuild) {
        if (returnCode == 0) {
            DBG.Log("[updateGuildInfoOPR] Success! update Guild Id : " + myGuild.GId);
        }
        else {
            DBG.Log("[updateGuildInfoOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }

        myGuildRecv = myGuild;
    }

    public void sample_requestJoinGuildOPRDelegate(sbyte returnCode, bool bAutoJoined) {
        if (returnCode == 0) {
            DBG.Log("[requestJoinGuildOPR] Success! ");
            // When the server reports bAutoJoined, this starts getMyGuildOPR as a coroutine on
            // this component, so myGuildRecv and guildIdStr are refreshed through
            // sample_getMyGuildOPRDelegate.
            if (bAutoJoined) {
                StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(sample_getMyGuildOPRDelegate));
            }
        }
        else {
            DBG.Log("[requestJoinGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_cancelJoinGuildOPRDelegate(sbyte returnCode, int gId) {
        if (returnCode == 0) {
            // Searches the list cached by sample_getRequestGuildOPRDelegate and removes only the
            // first entry with this GId. Example: ids [3, 7, 9] with gId 7 removes index 1 and
            // leaves [3, 9]. The break stops the loop before RemoveAt shifts later items.
            for (int i = 0; i < requestGuildListRecv.Count; i++) {
                if (requestGuildListRecv[i].GId == gId) {
                    requestGuildListRecv.RemoveAt(i);
                    break;
                }
            }
            DBG.Log("[cancelJoinGuildOPR] Success! ");
        }
        else {
            DBG.Log("[cancelJoinGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_acceptJoinGuildOPRDelegate(sbyte returnCode, long targetId) {
        if (returnCode == 0) {
            // Same first-match removal, keyed on the user Id in the pending request list, so an
            // accepted user no longer shows as pending.
            for (int i = 0; i < requestGuildUserInfoListRecv.Count; i++) {
                if (requestGuildUserInfoListRecv[i].Id == targetId) {
                    requestGuildUserInfoListRecv.RemoveAt(i);
                    break;
                }
            }
            DBG.Log("[acceptJoinGuildOPR] Success! ");
        }
        else {
            DBG.Log("[acceptJoinGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_rejectJoinGuildOPRDelegate(sbyte returnCode, long targetId) {
        if (returnCode == 0) {
            // Identical to the accept case: a rejected user is dropped from the pending list by
            // Id.
            for (int i = 0; i < requestGuildUserInfoListRecv.Count; i++) {
                if (requestGuildUserInfoListRecv[i].Id == targetId) {
                    requestGuildUserInfoListRecv.RemoveAt(i);
                    break;
                }
            }
            DBG.Log("[rejectJoinGuildOPR] Success! ");
        }
        else {
            DBG.Log("[rejectJoinGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_leaveGuildOPRDelegate(sbyte returnCode) {
        if (returnCode == 0) {
            DBG.Log("[leaveGuildOPR] Success! ");
            // Only success clears both the cached guild and its member list; on failure both stay
            // as they were.
            myGuildRecv = null;
            myGuildUserInfoListRecv = null;
        }
        else {
            DBG.Log("[leaveGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_kickGuildMemberOPRDelegate(sbyte returnCode, long kickId) {
        if (returnCode == 0) {
            DBG.Log("[kickGuildMemberOPR] Success! ");
            // The member list may never have been fetched, hence the null guard before searching
            // it by kickId.
            if (myGuildUserInfoListRecv != null) {
                for (int i = 0; i < myGuildUserInfoListRecv.Count; i++) {
                    if (myGuildUserInfoListRecv[i].Id == kickId) {
                        myGuildUserInfoListRecv.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        else {
            DBG.Log("[kickGuildMemberOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_handOverGuildMasterOPRDelegate(sbyte returnCode, long newMasterId, bool bChanged) {
        if (returnCode == 0) {
            DBG.Log("[handOverGuildMasterOPR] Success! newMaster : " + newMasterId + " changed : " + bChanged);
            // The local master id changes only when the server says the master actually changed
            // and a guild is cached.
            if (bChanged && myGuildRecv != null) {
                myGuildRecv.MasterId = newMasterId;
            }
        }
        else {
            DBG.Log("[handOverGuildMasterOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_deleteGuildOPRDelegate(sbyte returnCode) {
        if (returnCode == 0) {
            DBG.Log("[deleteGuildOPR] Success! ");
            // Deleting clears only myGuildRecv; myGuildUserInfoListRecv keeps its last contents.
            myGuildRecv = null;
        }
        else {
            DBG.Log("[deleteGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_getMeetingPlayerListOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildSystem.GuildUserInfoDTO> meetingPlayerList) {
        if (returnCode == 0) {
            DBG.Log("[getMeetingPlayerListOPR] Success! endMeetingTime:" + endMeetingTime + " playerCount:" + meetingPlayerList.Count);
            // The counter starts at 1 so the log numbers players from 1 to the list count.
            int count = 1;
            foreach (GuildUserInfoDTO info in meetingPlayerList) {
                DBG.Log("[getMeetingPlayerListOPR] MeetingPlayer No." + count + ":" + info.PlayerName);
                count++;
            }
            // The returned meeting end time is copied into the cached guild so it matches the
            // server.
            myGuildRecv.MeetingTime = endMeetingTime;
        }
        else {
            DBG.Log("[getMeetingPlayerListOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_openGuildMeetingOPRDelegate(sbyte returnCode, DateTime endMeetingTime, int resultGPoint) {
        if (returnCode == 0) {
            DBG.Log("[openGuildMeetingOPR] Success! endMeetingTime:" + endMeetingTime + " resultGPoint:" + resultGPoint);
            // Opening a meeting records its end time on the cached guild; resultGPoint is only
            // logged.
            myGuildRecv.MeetingTime = endMeetingTime;
        }
        else {
            DBG.Log("[openGuildMeetingOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_attendGuildOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildSystem.GuildUserInfoDTO> attendPlayerList) {
        if (returnCode == 0) {
            DBG.Log("[attendGuildOPR] Success! endMeetingTime:" + endMeetingTime);
            int count = 1;
            foreach (GuildUserInfoDTO info in attendPlayerList) {
                DBG.Log("[attendGuildOPR] AttendPlayer No." + count + ":" + info.PlayerName);
                count++;
            }
            // Attending also refreshes the meeting end time on the cached guild after logging each
            // attendee.
            myGuildRecv.MeetingTime = endMeetingTime;
        }
        else {
            DBG.Log("[attendGuildOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }

    public void sample_getAttendPlayerListOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildSystem.GuildUserInfoDTO> attendPlayerList) {
        if (returnCode == 0) {
            DBG.Log("[getAttendPlayerListOPR] Success! endMeetingTime:" + endMeetingTime);
            int count = 1;
            foreach (GuildUserInfoDTO info in attendPlayerList) {
                DBG.Log("[getAttendPlayerListOPR] AttendPlayer No." + count + ":" + info.PlayerName);
                count++;
            }
            // Fetching the attendee list updates the cached guild's meeting end time in the same
            // way.
            myGuildRecv.MeetingTime = endMeetingTime;
        }
        else {
            DBG.Log("[getAttendPlayerListOPR] response FAIL. returnCode : " + ((GuildErrorCode)returnCode).ToString());
        }
    }
#endregion
}
