/*
 * Shows last week's golden island league ranking as either a solo player list or a guild list.
 * Show applies the visuals of the current tab and starts one fetch. The toggle methods start a new
 * fetch only when the tab actually changes. Each fetch clears the scroller, waits for the server
 * behind a loading bar, then adds one GoldenIslandRankInfo per entry using the weekly rank the
 * server sent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LeagueSystem;
using Locus.NetMessage;

public class BeforeRainkingInfo
{
    public int rank;
    public int type;
}
public class BeforeRankerCell : MonoBehaviour
{
    public Image heroIcon;
    public Image rankBg;
    public Text rank;
    public Text lordLv;
    public LocalizedText rankerNickname;
    public Text score;

    public void OnVisible(int i)
    {

    }

    public void OnVisible(BeforeRainkingInfo info)
    {

    }
}

public class GoldenIslandBeforeRankingPopup : UIPopup
{
    public ReuseableScroller scroller;

    public ButtonSound soloRankBtn;
    public ButtonSound guildRankBtn;

    public Image SoloBtnOffBg;
    public Image SoloBtnOnBg;

    public Image GuildBtnOffBg;
    public Image GuildBtnOnBg;

    /// <summary>
    /// Picks which list Show fetches and which tab looks selected. It starts on solo.
    /// </summary>
    bool showSoloRank = true;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GoldenIslandBeforeRankingPopup);
    }

    public override void Show()
    {
        base.Show();
        if (showSoloRank)
        {
            // Toggling to the tab already selected starts no fetch, so the coroutine below is the
            // only request Show makes.
            ToggleSoloBtn();
        }
        else
        {
            ToggleGuildBtn();
        }

        StartCoroutine(CoGetRank100Info(showSoloRank));
    }

    public void ToggleSoloBtn()
    {
        if (showSoloRank == false)
        {
            StartCoroutine(CoGetRank100Info(true));
        }

        showSoloRank = true;
        // The selected tab gets its on image as the button's target graphic, the other tab's off
        // background is shown, and this tab's off background is hidden.
        this.soloRankBtn.targetGraphic = SoloBtnOnBg;
        this.guildRankBtn.targetGraphic = GuildBtnOffBg;
        GuildBtnOffBg.gameObject.SetActive(true);
        SoloBtnOffBg.gameObject.SetActive(false);
    }

    public void ToggleGuildBtn()
    {
        if (showSoloRank == true)
        {
            StartCoroutine(CoGetRank100Info(false));
        }

        showSoloRank = false;
        this.soloRankBtn.targetGraphic = SoloBtnOffBg;
        this.guildRankBtn.targetGraphic = GuildBtnOnBg;
        GuildBtnOffBg.gameObject.SetActive(false);
        SoloBtnOffBg.gameObject.SetActive(true);
    }

    IEnumerator CoGetRank100Info(bool isSolo)
    {
        // The scroller is cleared before the request, so after a failed reply it stays empty and
        // only the error check runs.
        scroller.Clear();
        if (isSolo)
        {
            Response<List<LeagueRankWeek>> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueRankWeek>>("sendGetLastWeekRankListOPR",
                                                                                0);
            yield return response.WaitUntilDoneWithLoadingBar();
            if (response.IsSucceeded)
            {
                for (int i = 0; i < response.Result.Count; i++)
                {
                    LeagueRankWeek iter = response.Result[i];
                    // The rank is the server's WeeklyRank, not the list position that the
                    // current-week lists use.
                    GoldenIslandRankInfo info = new GoldenIslandRankInfo(iter.WeeklyRank);
                    info.name = iter.PlayerName;
                    info.level = iter.LordLevel;
                    info.iconNum = iter.LordIcon;
                    info.type = 0; // solo
                    info.score = iter.WeeklyScore;
                    scroller.Add(info);
                }
                scroller.FocusIndex(0);
            }
            else
            {
                EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
            }
        }
        else
        {
            Response<List<LeagueGuildRankWeek>> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueGuildRankWeek>>("sendGetLastWeekGuildRankListOPR",
                                                                                0);
            yield return response.WaitUntilDoneWithLoadingBar();
            if (response.IsSucceeded)
            {
                for (int i = 0; i < response.Result.Count; i++)
                {
                    LeagueGuildRankWeek iter = response.Result[i];
                    GoldenIslandRankInfo info = new GoldenIslandRankInfo(iter.WeeklyRank);
                    // Guild entries carry no level, and the guild mark fills iconNum.
                    info.name = iter.GName;
                    info.iconNum = iter.GMark;
                    info.type = 1; // guild
                    info.score = iter.WeeklyScore;
                    scroller.Add(info);
                }
                scroller.FocusIndex(0);
            }
            else
            {
                EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
            }
        }        
    }
}
