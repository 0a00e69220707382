/*
 * Shows the player's current golden island league standing and starts a battle from it.
 * GoldenIslandReadyPopup fills thisWeekRank, higherUser, lowerUser and the cached scores on
 * EpicTales. It then calls a toggle, SetGoldenIslandIndex and RefreshScroller in that order.
 * SetGoldenIslandIndex draws the scores, the challenge count and the players ranked just above and
 * below. RefreshScroller copies thisWeekRank into the scroller. Changing tabs fetches the top list
 * again here and rebuilds the scroller. ReadyToBattle checks the challenges left and the usable
 * units before it opens unit selection.
 */
using UnityEngine;
using System.Collections;
using LeagueSystem;
using UnityEngine.UI;
using System.Collections.Generic;
using Locus.NetMessage;

public class GoldenIslandLeagueLayout : MonoBehaviour
{
    /// <summary>
    /// Taken from the parent transform in Start when it is not set in the inspector.
    /// </summary>
    public GoldenIslandReadyPopup parentPopup;
    public ReuseableScroller scroller;
    public GameObject detailInfoToolTip;
    public ButtonSound soloRankBtn;
    public ButtonSound guildRankBtn;
    public Image soloToggleOn;
    public Image soloToggleOff;
    public Image guildToggleOn;
    public Image guildToggleOff;

    public GameObject notRankedLabel;
    public LocalizedText myRank;
    public LocalizedText refreshTime;
    public AutoMakeSpriteNumber totalScoreSprite;
    public AutoMakeSpriteNumber todayScoreSprite;
    public LocalizedText todayChallenge;

    /// <summary>
    /// higherObj, higherRank and higherPoint are parallel arrays indexed by the same slot, and so
    /// are the three lower arrays.
    /// </summary>
    public GameObject[] higherObj;
    public LocalizedText[] higherRank;
    public LocalizedText[] higherPoint;

    public GameObject[] lowerObj;
    public LocalizedText[] lowerRank;
    public LocalizedText[] lowerPoint;

    bool isShowSoloRank = true;
    public bool ShowSoloRank { get { return isShowSoloRank; } }

    /// <summary>
    /// The ready popup replaces this list, and CoGetRank100Info clears and refills it.
    /// </summary>
    public List<GoldenIslandRankInfo> thisWeekRank = new List<GoldenIslandRankInfo>();
    public List<GoldenIslandRankInfo> higherUser = new List<GoldenIslandRankInfo>();
    public List<GoldenIslandRankInfo> lowerUser = new List<GoldenIslandRankInfo>();

    void Start()
    {
        if (parentPopup == null)
        {
            parentPopup = transform.parent.GetComponent<GoldenIslandReadyPopup>();
        }
    }

    void GetGoldenIslandRankList(sbyte retCode)
    {

    }

    public void SetGoldenIslandIndex(int idx)
    {
        if (totalScoreSprite != null)
            totalScoreSprite.SetSpriteLong(EpicTales.s_Instance.m_goldenIslandTotalPoint, false);
        if (todayScoreSprite != null)
            todayScoreSprite.SetSpriteLong(EpicTales.s_Instance.m_goldenIslandTodayPoint, false);
        if (todayChallenge != null)
            todayChallenge.text = string.Format("{0}/{1}", EpicTales.s_Instance.m_GoldenIslandChallengeCount, 3);

        // Every neighbour slot starts hidden, so slots from an earlier call do not stay visible
        // when the player is unranked.
        for (int i = 0; i < higherObj.Length; ++i)
        {
            higherObj[i].SetActive(false);
        }
        for (int i = 0; i < lowerObj.Length; ++i)
        {
            lowerObj[i].SetActive(false);
        }

        // A rank of 0 or less counts as unranked: the label replaces the rank text and every
        // neighbour slot stays hidden.
        if (EpicTales.s_Instance.m_goldenIslandLeagueRank <= 0)
        {
            notRankedLabel.SetActive(true);
            myRank.gameObject.SetActive(false);
        }
        else
        {
            notRankedLabel.SetActive(false);
            myRank.gameObject.SetActive(true);
            myRank.text = string.Format(Translation.GetStr(4186), EpicTales.s_Instance.m_goldenIslandLeagueRank);

            // Higher users fill the bottom slots. With 3 slots and 2 users, startIndex is 1, so
            // slot 0 hides and slots 1 and 2 show higherUser[0] and higherUser[1].
            // higherUser.Count must not exceed higherObj.Length.
            int startIndex = higherObj.Length - higherUser.Count;

            for (int i = 0; i < higherObj.Length; ++i)
            {
                if (i < startIndex)
                {
                    higherObj[i].SetActive(false);
                }
                else
                {
                    higherObj[i].SetActive(true);
                    higherRank[i].text = string.Format(Translation.GetStr(4186), higherUser[i - startIndex].rank);
                    higherPoint[i].text = string.Format(Translation.GetStr(2277), higherUser[i - startIndex].score.ToString());
                }
            }

            // Lower users fill from the top slot down, and slots past lowerUser.Count hide.
            for (int i = 0; i < lowerObj.Length; ++i)
            {
                if (i < lowerUser.Count)
                {
                    lowerObj[i].SetActive(true);
                    lowerRank[i].text = string.Format(Translation.GetStr(4186), lowerUser[i].rank);
                    lowerPoint[i].text = string.Format(Translation.GetStr(2277), lowerUser[i].score.ToString());
                }
                else
                {
                    lowerObj[i].SetActive(false);
                }
            }
        }
    }

    public void RefreshScroller()
    {
        scroller.Clear();
        for (int i = 0; i < thisWeekRank.Count; i++)
        {
            GoldenIslandRankInfo info = thisWeekRank[i];
            // The current tab sets each entry's type, which overrides whatever type the fetch gave
            // it.
            if (isShowSoloRank)
            {
                info.type = 0;
            }
            else
            {
                info.type = 1;
            }
            scroller.Add(info);
        }
        scroller.FocusIndex(0);
    }

    public void ReadyToBattle()
    {
        // At least one challenge must be left, or notice 2259 is shown.
        if (EpicTales.s_Instance.m_GoldenIslandChallengeCount <= 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2259));
            return;
        }

        // Counts units not flagged mb_useGoldenIsland that have a grade above 0, or else soul
        // stones above 0. A unit that meets both conditions counts once.
        int i3Cnt = 0;
        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; ++i)
        {
            if(EpicTales.s_Instance.mlst_BaseObj[i].mb_useGoldenIsland == false)
            {
                if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0)
                {
                    ++i3Cnt;
                }
                else if (EpicTales.s_Instance.mlst_BaseObj[i].m_iSoulStone > 0)
                {
                    ++i3Cnt;
                }
            }
        }

		DBG.Log (i3Cnt);

        // With fewer than 3 such units, notice 2261 is shown and nothing else happens.
        if (i3Cnt < 3)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2261));
            return;
        }

        IntGoldenIslandElementDic goldenIslandDic = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic;

        List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic.Keys);
        // The stage is the element whose key sits at position m_goldenIslandSoloRaceType - 1 in
        // the dictionary's key enumeration. A race type of 1 picks the first key, so the race type
        // must lie between 1 and the key count.
        int randomKey = keys[(int)EpicTales.s_Instance.m_goldenIslandSoloRaceType - 1];
        GoldenIslandElement goldenIsland = goldenIslandDic[randomKey];
        EpicTales.s_Instance.stageInfo.SetStageInfo(goldenIsland);

        // The ready popup is hidden, then the unit selection popup is shown and set up for the
        // stage just stored.
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GoldenIslandReadyPopup);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
        UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
    }

    public void ToggleSoloRank()
    {
        // Fetches only on a real tab change. Calling it on the current tab, as the ready popup
        // does, only updates the toggle visuals.
        if (isShowSoloRank == false)
        {
            isShowSoloRank = true;
            StartCoroutine(CoGetRank100Info(this.isShowSoloRank));
        }

        this.soloToggleOn.gameObject.SetActive(true);
        this.soloToggleOff.gameObject.SetActive(false);
        this.guildToggleOn.gameObject.SetActive(false);
        this.guildToggleOff.gameObject.SetActive(true);
        this.soloRankBtn.targetGraphic = soloToggleOn;
        this.guildRankBtn.targetGraphic = guildToggleOff;
    }

    public void ToggleGuildRank()
    {
        if (this.isShowSoloRank == true)
        {
            isShowSoloRank = false;
            StartCoroutine(CoGetRank100Info(this.isShowSoloRank));
        }

        this.soloToggleOn.gameObject.SetActive(false);
        this.soloToggleOff.gameObject.SetActive(true);
        this.guildToggleOn.gameObject.SetActive(true);
        this.guildToggleOff.gameObject.SetActive(false);
        this.soloRankBtn.targetGraphic = soloToggleOff;
        this.guildRankBtn.targetGraphic = guildToggleOn;
    }

    IEnumerator CoGetRank100Info(bool isSolo)
    {
        // The list is cleared before the request, so a failed reply leaves it empty and the
        // scroller below is emptied too.
        thisWeekRank.Clear();
        if(isSolo)
        {
            Response<List<LeagueRankNow>> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueRankNow>>("sendGetTopRankListOPR",
                                                                                0);
            yield return response.WaitUntilDoneWithLoadingBar();
            if (response.IsSucceeded)
            {
                for (int i = 0; i < response.Result.Count; i++)
                {
                    LeagueRankNow iter = response.Result[i];
                    // Current-week ranks are positions in the returned list, starting at 1.
                    GoldenIslandRankInfo info = new GoldenIslandRankInfo(i+1);
                    info.name = iter.PlayerName;
                    info.level = iter.LordLevel;
                    info.iconNum = iter.LordIcon;
                    info.type = 0; // solo
                    info.score = iter.TopScore;
                    thisWeekRank.Add(info);
                }
            }
            else
            {
                EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
            }
        }
        else
        {
            Response<List<LeagueGuildRankNow>> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueGuildRankNow>>("sendGetTopGuilRankListOPR", 
                                                                                0);
            yield return response.WaitUntilDoneWithLoadingBar();
            if (response.IsSucceeded)
            {
                for (int i = 0; i < response.Result.Count; i++)
                {
                    LeagueGuildRankNow iter = response.Result[i];
                    GoldenIslandRankInfo info = new GoldenIslandRankInfo(i + 1);
                    info.name = iter.GName;
                    info.iconNum = iter.GMark;
                    info.type = 1; // guild
                    info.score = iter.GTopScore;
                    thisWeekRank.Add(info);
                }
            }
            else
            {
                EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
            }
        }
        // Runs after either branch, whether the request succeeded or not, and rebuilds the
        // scroller with the current tab's type.
        RefreshScroller();
    }
}
