/*
 * One opponent slot in the arena menu. It is laid out either from a random placeholder
 * ArenaPartnerInfo or from a server ArenaSystem.Arena, whose Id is kept for the battle request.
 * StartArenaBattle checks the defence party and challenge state, then requests the opponent's
 * details. ArenaPartnerDetailInfo stores those details in the shared m_ArenaPartner list and the
 * stage info, then opens the unit select popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;
public class ArenaPartnerCell : UIMenu
{
    #region members

    /// <summary>
    /// Copied to ArenaMenu.clickPartnerIdx when this cell's opponent details load.
    /// </summary>
    public int myIdx = 0;
    public Image heroPortrait;
    public Text rankingText;
    public Text battlePowerText;
    public Text partnerNameText;
    public Text partnerLordLvText;
    private ArenaSystem.Arena showingArenaInfo;

    private ArenaPartnerInfo showingInfo;

    #endregion

    #region initial

    /// <summary>
    /// Placeholder layout: the portrait is looked up by portraitIdx, and the lord level text is
    /// left as it was.
    /// </summary>
    public void LayoutCellInfo(ArenaPartnerInfo info)
    {
        showingInfo = info;
        heroPortrait.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.portraitIdx].heroIcon);
        rankingText.text = showingInfo.ranking.ToString();
        battlePowerText.text = showingInfo.battlePower.ToString();
        partnerNameText.text = showingInfo.partnerName;
    }
    /// <summary>
    /// Opponent id from the last server layout, sent by StartArenaBattle. It is set before the
    /// validity checks, so an opponent rejected for Id or Rank 0 still overwrites it.
    /// </summary>
    long _id;
    /// <summary>
    /// Returns true only when the cell is shown; a null record, Id 0 or Rank 0 hides the cell and
    /// returns false.
    /// </summary>
    public bool LayoutCellInfo(ArenaSystem.Arena info)
    {

        if (info == null)
        {
            gameObject.SetActive(false);
            return false;
        }
        showingArenaInfo = info;
        _id = info.Id;

        if (showingArenaInfo == null || showingArenaInfo.Id==0 || showingArenaInfo.Rank==0)
        {
            gameObject.SetActive(false);
            return false;
        }

        // When the player has a rank and it is numerically equal to or lower than the opponent's,
        // the matching m_ArenaPartner entry (compared with ==) is set to null, error 399 is logged
        // and false is returned. The cell's active state is left as it was.
        if (EpicTales.s_Instance.m_MyArenaRank != 0)
            if (EpicTales.s_Instance.m_MyArenaRank <= info.Rank)
            {
                for (int i = 0; i < EpicTales.s_Instance.m_ArenaPartner.Count; i++)
			    {
                    if (EpicTales.s_Instance.m_ArenaPartner[i] == info)
                    {
                        EpicTales.s_Instance.m_ArenaPartner[i] =null;
                        if (EpicTales.s_Instance.m_ArenaPartner[i] != null)
                        {
                            EpicTales.s_Instance.m_ArenaPartner[i].Id=0;
                            EpicTales.s_Instance.m_ArenaPartner[i].Rank =0;
                        }
                        break;
                    }
			    }
                DBG.LogError(Translation.GetStr(399));
                return false;
            }
        gameObject.SetActive(true);
        // LordIcon is the heroElementDic key, so an icon missing from that table makes the
        // dictionary indexer throw here.
        heroPortrait.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[showingArenaInfo.LordIcon].heroIcon);
        rankingText.text = showingArenaInfo.Rank.ToString();
        battlePowerText.text = showingArenaInfo.BattlePower.ToString();
        partnerNameText.text = showingArenaInfo.PlayerName;
        partnerLordLvText.text =showingArenaInfo.LordLevel.ToString();
        return true;
    }
    #endregion

    #region ui Event

    /// <summary>
    /// Requires exactly six non-zero defence hero ids. With five set slots, for example, notice 400
    /// is shown and nothing is sent.
    /// </summary>
    public void StartArenaBattle()
    {
        int nYourCnt = 0;
        for (int i = 0; i < EpicTales.s_Instance.m_ArenaDefenceCharVnum.Length; i++)
        {
            if (EpicTales.s_Instance.m_ArenaDefenceCharVnum[i] == 0)
            {
                continue;
            }
            nYourCnt++;
        }
        if (nYourCnt != 6)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(400));
            return;
        }

        float remainNextChargeSec = EpicTales.s_Instance.m_ArenaExtraTime - TimeManager.realtimeSinceStartup;
        // A battle request goes out only with no battle cooldown and either a charge left or the
        // refill time passed. Example: cooltime 0, count 0 and 12 s of refill left shows 401.
        // Notice 402 appears only when the cooltime is positive, charges remain and the refill
        // time has passed.
        if (EpicTales.s_Instance.m_MyArenaBattleCooltime <= 0 && (EpicTales.s_Instance.m_ArenaChallengeCount > 0 || remainNextChargeSec <= 0.0f))
        {
            StartCoroutine(ArenaMgr.s_Instance.getOtherArenaOPR(1, _id, EpicTales.s_Instance.m_MyArenaRank, ArenaPartnerDetailInfo));
        }
        else if (EpicTales.s_Instance.m_ArenaChallengeCount <= 0 || remainNextChargeSec > 0.0f)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(401));
        }
        else if (EpicTales.s_Instance.m_MyArenaBattleCooltime > 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(402));
        }
    }
    /// <summary>
    /// Callback for getOtherArenaOPR. On success, the m_ArenaPartner entry with the same Id is
    /// replaced by the detailed record, skipping null and zeroed entries; then the stage is set up
    /// and the unit select popup opens. Code 10 reloads the rank, which in turn requests a fresh
    /// opponent list. Any other code goes to ArenaErrorCheck.
    /// </summary>
    public void ArenaPartnerDetailInfo(sbyte retCode, ArenaSystem.Arena detailInfo)
    {
        if (0 == retCode)
        {
            for (int i = 0; i < EpicTales.s_Instance.m_ArenaPartner.Count; i++)
            {
                if (EpicTales.s_Instance.m_ArenaPartner[i] == null || EpicTales.s_Instance.m_ArenaPartner[i].Id == 0 || EpicTales.s_Instance.m_ArenaPartner[i].Rank == 0)
                {
                    continue;
                }

                if (EpicTales.s_Instance.m_ArenaPartner[i].Id == detailInfo.Id)
                {
                    EpicTales.s_Instance.m_ArenaPartner[i] = detailInfo;
                    break;
                }
            }
            EpicTales.s_Instance.stageInfo.SetStageInfo(detailInfo);
            UIManager.s_Instance.m_ArenaMenu.clickPartnerIdx = myIdx;
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
            UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
        }
        else if (retCode == 10)
        {
            UIManager.s_Instance.m_ArenaMenu.RefreshArenaInfos();
        }
        else
        {
            EpicTales.s_Instance.ArenaErrorCheck(retCode);
        }
        
    }
    #endregion
}
