/*
 * Shows the guild list screen: the guilds the player has asked to join, recommended guilds, and a
 * guild name search. SettingMenu starts a chain of server calls. getMyGuildOPR runs first, its
 * handler then fetches the request list, and the request-list handler in turn fetches the
 * recommendations, so recommendations are filtered against a freshly loaded request list. Each
 * call is sent only while NetworkMgr reports a connection, and each reply lands in a delegate that
 * fills a ReuseableScroller. Membership state is shared with AllianceMenu through myGuildRecv and
 * with EpicTales through myGuildId and myGuildName.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using GuildSystem;
using Locus.NetMessage;
using UnityEngine;
using UnityEngine.UI;

public class AllianceListMenu : MonoBehaviour
{
    public ReuseableScroller recomAllianceScroller;
    public ReuseableScroller requestAllianceScoller;
    public LocalizedText requestAllianceNumText;
    public InputField searchGuildInputField;

    void Awake()
    {
        // Until the first request-list reply arrives, the counter shows 0 requests against the
        // same literal 10 used when it is refreshed.
        string requestAlliance = string.Format(Translation.GetStr(4056), 0, 10);
        requestAllianceNumText.text = requestAlliance;
    }

    void OnEnable()
    {
        // Each time the screen is shown, the search box starts empty.
        searchGuildInputField.text = string.Empty;
    }

    public void SettingMenu()
    {
        // Hides the guild notice overlay while this screen is up, then starts the server chain
        // with the player's own guild.
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.None);
        
        GetMyGuildInfo();
    }

    private void GetMyGuildInfo()
    {
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
    }

    public void GetRecomGuildList()
    {
        // Old rows are removed before the request is sent, so a failed or empty reply leaves the
        // list empty rather than stale.
        recomAllianceScroller.Clear();
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.getRecommandGuildListOPR(getRecommandGuildListOPRDelegate));
    }

    public void GetMyRequestGuildList()
    {
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.getRequestGuildOPR(getRequestGuildOPRDelegate));
    }

    public void DeleteRecomGuildCell(int idx)
    {
        // idx is a position in the scroller, not the cellIdx stored in the row.
        recomAllianceScroller.RemoveAt(idx);
        recomAllianceScroller.RefreshAll();
    }

    public Guild GetRecomAllianceInfo(int cellInfo)
    {
        // Casts the row at scroller position cellInfo and returns its guild; AllianceMenu uses
        // this to open the info popup for a tapped row.
        return ((AllianceCellInfo)recomAllianceScroller[cellInfo]).guild;
    }

    public void getMyGuildOPRDelegate(sbyte returnCode, Guild myGuild)
    {
        // error check
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            DBG.Log("[getMyGuildOPR] Success! ");
            // With no cached guild, the reply becomes the cache. A positive GId also records the
            // player's guild id and name and moves chat to the guild channel, and any non-null
            // reply redraws AllianceMenu.
            if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv == null)
            {
                UIManager.s_Instance.m_AllianceMenu.myGuildRecv = myGuild;
                if(myGuild != null)
                {
                    if (myGuild.GId > 0)
                    {
                        EpicTales.s_Instance.myGuildId = myGuild.GId;
                        EpicTales.s_Instance.myGuildName = myGuild.GName;
                        
                        RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
                    }
                    DBG.Log("Guild Id = " + myGuild.GId);
                    UIManager.s_Instance.m_AllianceMenu.SettingMenu();
                }
            }
            else
            {
                // A guild is already cached, so only the request list is refreshed, which in turn
                // refreshes recommendations. If the player is the master, SwitchButton(true) runs,
                // which shows the administration button.
                GetMyRequestGuildList();

                if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
                {
                    UIManager.s_Instance.m_AllianceMenu.SwitchButton(true);
                }
            }
        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            // NOT_EXIST_GUILD means the player has no guild: in both branches the cached guild
            // state is cleared and chat leaves the guild channel.
            if(returnCode == (sbyte)GuildErrorCode.NOT_EXIST_GUILD)
            {
                // A guild id that was still set means membership was just lost, so the whole menu
                // redraws through SettingMenu, which picks the non-member layout because myGuildId
                // is now 0; otherwise only the request list is refreshed.
                if(EpicTales.s_Instance.myGuildId > 0)
                {
                    UIManager.s_Instance.m_AllianceMenu.myGuildRecv = null;
                    EpicTales.s_Instance.myGuildId = 0;
                    EpicTales.s_Instance.myGuildName = string.Empty;

                    RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();

                    UIManager.s_Instance.m_AllianceMenu.SettingMenu();
                }
                else
                {
                    UIManager.s_Instance.m_AllianceMenu.myGuildRecv = null;
                    EpicTales.s_Instance.myGuildId = 0;
                    EpicTales.s_Instance.myGuildName = string.Empty;

                    RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
                    GetMyRequestGuildList();
                }
            }
            else
                GetMyRequestGuildList();
        }
    }

    public void getRecommandGuildListOPRDelegate(sbyte returnCode, List<Guild> guildList)
    {
        // error check
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            DBG.Log("[getRecommandGuildListOPR] Success! ");
            
            if (guildList == null)
            {
                DBG.Log("[getRecommandGuildListOPR] RecommandResult is NULL");
            }
            else
            {
                DBG.Log("[getRecommandGuildListOPR] RecommandResult Total Count : " + guildList.Count);
                
                // cellIdx counts only rows actually added, so it stays consecutive when guilds are
                // skipped. For a reply of [own guild, an already requested guild, guild C], C gets
                // cellIdx 0.
                int cellIdx = 0;
          
                for (int i = 0; i < guildList.Count; i++)
                {
                    // Skips the player's own guild.
                    if (EpicTales.s_Instance.myGuildId == guildList[i].GId)
                        continue;

                    bool bRequested = false;
                    // Skips guilds already in the request list by a linear scan. This relies on
                    // the request scroller being filled before this reply is handled, which the
                    // request handler ensures by calling GetRecomGuildList only after filling it.
                    for (int j = 0; j < requestAllianceScoller.Count; j++)
                    {
                        AllianceCellInfo requestInfo = requestAllianceScoller[j] as AllianceCellInfo;
                        if (requestInfo.guild.GId == guildList[i].GId)
                        {
                            bRequested = true;
                            break;
                        }
                    }

                    if (bRequested)
                        continue;

                    AllianceCellInfo cellInfo = new AllianceCellInfo();
                    
                    cellInfo.cellIdx = cellIdx++;
                    cellInfo.guild = guildList[i];
                    
                    recomAllianceScroller.Add(cellInfo);                    
                }
               // Scrolls back to the first row after filling.
               recomAllianceScroller.FocusIndex(0);
            }
        }
        else
        {
            DBG.Log("[getRecommandGuildListOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

    public void getRequestGuildOPRDelegate(sbyte returnCode, List<Guild> guildList)
    {
        // error check
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            if (guildList == null || guildList.Count == 0)
            {
                DBG.Log("[getRequestGuildOPR] Success! But No guild found.");
            }
            else
            {
                DBG.Log("[getRequestGuildOPR] Success! Count : " + guildList.Count);
            }

            if (guildList == null)
            {
                DBG.Log("[getRequestGuildOPR] ReqGuildResult is NULL");
            }
            else
            {
                DBG.Log("[getRequestGuildOPR] ReqGuildResult Total Count : " + guildList.Count);

                // The request rows are rebuilt from scratch only when the reply has a list; a null
                // list keeps the old rows and skips the recommendation refresh.
                requestAllianceScoller.Clear();
                for (int i = 0; i < guildList.Count; i++)
                {
                    AllianceCellInfo cellInfo = new AllianceCellInfo();                    
                    cellInfo.guild = guildList[i];

                    requestAllianceScoller.Add(cellInfo);
                }
                requestAllianceScoller.FocusIndex(0);

                // Recommendations are fetched only after the request rows exist, because their
                // handler filters against them.
                GetRecomGuildList();
                // The counter gets the number of pending requests and a literal 10; for example, 3
                // rows give the arguments 3 and 10.
                string requestAlliance = string.Format(Translation.GetStr(4056), requestAllianceScoller.Count, 10);
                requestAllianceNumText.text = requestAlliance;
            }
        }
        else
        {
            DBG.Log("[getRequestGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

	public void InsertGuildName()
	{
		// Leading and trailing spaces are trimmed before both the length check and the search.
		string guildName = searchGuildInputField.text.Trim();

        // A name that fails NameChecker's length rule shows a notice popup, and nothing is sent.
        if( NameChecker.IsInvalidLength(guildName) == true)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6074));
			return;
        }
      
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(CoSearchGuild(guildName));
	}
	
	IEnumerator CoSearchGuild(string guildName)
	{
		// Sends the name as an encrypted server call and waits for the reply behind a loading bar.
		var response = NetConnectionExtension.SendOPREncrypted<Guild>(NetworkMgr.GameServer, "sendSearchGuildInfoOPR", guildName);
		yield return response.WaitUntilDoneWithLoadingBar();
       
		if (EpicTales.s_Instance.GuildErrorCheck(response.ReturnCode) == true)
		{
			// A successful search replaces all recommended rows with the single returned guild at
			// cellIdx 0. On failure the current rows stay, and only the return code is logged.
			recomAllianceScroller.Clear();
			AllianceCellInfo cellInfo = new AllianceCellInfo();
			cellInfo.cellIdx = 0;
			cellInfo.guild = response.Result;
			recomAllianceScroller.Add(cellInfo);
			recomAllianceScroller.FocusIndex(0);
		}
		else
			DBG.Log(response.ReturnCode);
	}

}
