/*
 * Closes popups for the UI manager and looks up their scene objects, keeping three things in step:
 * the shared popup background, the current popup kind in m_isShowPopup, and the list of earlier
 * popup records in mlst_BeforePopupInfo. AllPopupHide resets all three at once. HidePopup closes a
 * single kind, drops its record only when that kind is the current one, and then decides whether
 * the background goes off. getPopupState reports the current kind only while at least one record
 * remains, so emptying the list makes it read NONE. BeforePopupGameObject is a plain lookup from a
 * popup kind to the GameObject of its component, with null for kinds it does not map.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Resets the whole popup layer in one step: background off, current kind set to NONE, every
    /// component in mlst_Popup hidden, and the record list emptied. Because the list ends up empty,
    /// getPopupState returns NONE afterwards whatever m_isShowPopup held before.
    /// </summary>
    public void AllPopupHide ()
    {
        // 등록된 팝업 리스트 다 닫았고
        // 그에 대한 팝업창 정보 List도 초기화함
        // 이렇게 해야지 이전 상태 팝업의 콜백이 실행되지 않는다
        mg_PopupBackGround.SetActive(false);
        // Set before the loop, so the current kind already reads NONE while the Hide(true) calls
        // below run.
        m_isShowPopup = POPUPNAME_E.NONE;

        // Iterates by index over mlst_Popup. An empty list just skips the loop, and the background
        // and state changes above still apply.
        for (int a = 0; a < mlst_Popup.Count; ++a)
        {
            // Each element is closed with the same Hide(true) call that HidePopup uses for a
            // single kind.
            mlst_Popup[a].Hide(true);
        }
        // Emptying the records last means a later HidePopup for the old current kind finds Count
        // at 0 and skips its record search.
        mlst_BeforePopupInfo.Clear();
    }

    /// <summary>
    /// Reads the current popup kind, but treats an empty record list as no popup at all.
    /// </summary>
    public POPUPNAME_E getPopupState ()
    {
        // Example: with m_isShowPopup at HelpPopup and one record left, this returns HelpPopup.
        // With zero records it returns NONE, even though m_isShowPopup still holds HelpPopup.
        return mlst_BeforePopupInfo.Count > 0 ? m_isShowPopup : POPUPNAME_E.NONE;
    }
    /// <summary>
    /// Closes one popup kind in three steps. The record step runs only when the kind is the current
    /// one and records exist. The hide step runs for every kind that has a case in the switch. The
    /// background step runs for every kind outside a fixed set of seven. m_isShowPopup itself is
    /// never changed here, so it keeps naming the closed kind.
    /// </summary>
    public void HidePopup(POPUPNAME_E PopupKind)
    {
        // 만일 특정 팝업창을 닫았다면, 예전 팝업시 존재했던 콜백이 호출되면 안된다
        // 왜냐하면 새로운 팝업창과 충돌을 방지하기 위해서임
        // 그럴경우에는 등록된 팝업 리스트에서 닫는 팝업만 지우면 된다
        if (PopupKind == m_isShowPopup && mlst_BeforePopupInfo.Count > 0)
        {
            // -1 marks no match, so a current kind with no record of its own leaves the list
            // unchanged.
            int index = -1;
            for (int a = 0; a < mlst_BeforePopupInfo.Count; ++a)
            {
                if (mlst_BeforePopupInfo[a].m_PopupName == PopupKind)
                {
                    index = a;
                    // Stops at the first match, so if the same kind was recorded twice, only the
                    // earliest entry is removed. Example: records [HelpPopup, OptionPopup,
                    // HelpPopup] with HelpPopup current leave [OptionPopup, HelpPopup].
                    break;
                }
            }
            if (index != -1)
            {
                // Removal shifts later entries down by one. Nothing is removed when the kind is
                // not the current one: HidePopup(OptionPopup) while HelpPopup is current hides the
                // option popup but keeps its record.
                mlst_BeforePopupInfo.RemoveAt(index);
            }
        }


        // Each case hides the component field for that kind. A kind with no case, such as NONE,
        // hides nothing but still reaches the background step below.
        switch (PopupKind)
        {
            case POPUPNAME_E.UserInfoPopup:
                // Every hiding case passes true to Hide, the same argument AllPopupHide uses.
                m_UserInfoPopup.Hide(true);
                break;
            case POPUPNAME_E.EquipUpgradePopup:
                m_EquipUpgradePopup.Hide(true);
                break;
            case POPUPNAME_E.DayRewardPopup:
                m_DayRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.OptionPopup:
                m_OptionPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroSummonPopup:
                m_HeroSummonPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroBoardPopup:
                m_HeroBoardPopup.Hide(true);
                break;
            case POPUPNAME_E.UseFoodHeroPopup:
                m_UseFoodHeroPopup.Hide(true);
                break;
            case POPUPNAME_E.RankingListPopup:
                // The field for RankingListPopup is named m_RankingListPoup, and
                // BeforePopupGameObject returns the same field.
                m_RankingListPoup.Hide(true);
                break;
            case POPUPNAME_E.NineUnitSelectPopup:
                m_NineUnitSelectPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroEquipReinforcePopup:
                m_HeroEquipReinforcePopup.Hide(true);
                break;
            case POPUPNAME_E.HeroUpgradePopup:
                m_HeroUpgradePopup.Hide(true);
                break;
            case POPUPNAME_E.HeroGradeUpPopup:
                m_HeroGradeUpPopup.Hide(true);
                break;
            case POPUPNAME_E.LordLevelUpPopup:
                m_LordLevelUpPopup.Hide(true);
                break;
            case POPUPNAME_E.ShopBuyResultPopup:
                m_ShopBuyResultPopup.Hide(true);
                break;
            case POPUPNAME_E.TermsNotSatisfyPopup:
                m_TermsNotSatisfyPopup.Hide(true);
                break;
            case POPUPNAME_E.AutoBattleRewardPopup:
                m_AutoBattleRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.MailDetailPopup:
                m_MailDetailPopup.Hide(true);
                break;
            case POPUPNAME_E.AchievementRewardPopup:
                m_AchievementRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.ChangePortraitPopup:
                m_ChangePortraitPopup.Hide(true);
                break;
            case POPUPNAME_E.SkillGemBuyPopup:
                m_SkillGemBuyPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroPlaceFoodPopup:
                m_HeroPlaceFoodPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroPlaceEquipGradeUpPopup:
                // Unlike the other cases, this kind is closed by destroying its whole GameObject
                // rather than hiding it. Unity carries out Destroy at the end of the current
                // frame, so the object still exists for the rest of this call.
                Destroy(m_HeroPlaceEquipGradeUpPopup.gameObject);
                break;
            case POPUPNAME_E.LegendEquipItemGetPopup:
                // Destroyed the same way as the case above. Neither of these two kinds has a case
                // in BeforePopupGameObject.
                Destroy(m_LegendEquipItemGetPopup.gameObject);
                break;
            case POPUPNAME_E.CharacterGetStagePopup:
                m_CharacterGetStagePopup.Hide(true);
                break;
            case POPUPNAME_E.HeroViewPopup:
                m_HeroViewPopup.Hide(true);
                break;
            case POPUPNAME_E.ChoosePopup:
                m_ChoosePopup.Hide(true);
                break;
            case POPUPNAME_E.ArenaLogListPopup:
                m_ArenaLogListPopup.Hide(true);
                break;
            case POPUPNAME_E.CoinExchangeResultPopup:
                m_CoinExchangeResultPopup.Hide(true);
                break;
            case POPUPNAME_E.SelectGuildMarkPopup:
                m_SelectGuildMarkPopup.Hide(true);
                break;
            case POPUPNAME_E.GuildDinnerPopup:
                m_GuildDinnerPopup.Hide(true);
                break;
            case POPUPNAME_E.GiveGuildReaderPopup:
                m_GiveGuildReaderPopup.Hide(true);
                break;
            case POPUPNAME_E.GuildBreakPopup:
                m_GuildBreakPopup.Hide(true);
                break;
            case POPUPNAME_E.SoulStoneEquipOutPopup:
                m_SoulStoneEquipOutPopup.Hide(true);
                break;
            case POPUPNAME_E.SoulStoneReinforcePopup:
                m_SoulStoneReinforcePopup.Hide(true);
                break;
            case POPUPNAME_E.SoulStoneChangePopup:
                m_SoulStoneChangePopup.Hide(true);
                break;
            case POPUPNAME_E.GuildWithdrawalPopup:
                m_GuildWithdrawalPopup.Hide(true);
                break;
            case POPUPNAME_E.MagicsocietyPopup:
                m_MagicsocietyPopup.Hide(true);
                break;
            case POPUPNAME_E.MinePopup:
                m_MinePopup.Hide(true);
                break;
            case POPUPNAME_E.PortPopup:
                m_PortPopup.Hide(true);
                break;
            case POPUPNAME_E.TownPopup:
                m_TownPopup.Hide(true);
                break;
            case POPUPNAME_E.InventoryAutoSellPopup:
                m_InventoryAutoSellPopup.Hide(true);
                break;
            case POPUPNAME_E.AbyssRewardListPopup:
                m_AbyssRewardListPopup.Hide(true);
                break;
            case POPUPNAME_E.ItemSellPopup:
                m_ItemSellPopup.Hide(true);
                break;
            case POPUPNAME_E.HelpPopup:
                m_HelpPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroStoryLastRewardPopup:
                m_HeroStoryLastRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroStoryGiveUpPopup:
                m_HeroStoryGiveUpPopup.Hide(true);
                break;
            case POPUPNAME_E.HeroUpGradeAskPopup:
                m_HeroUpGradeAskPopup.Hide(true);
                break;
            // The enum member is spelled HeroEquipGardeUpAskPopup while the field is
            // m_HeroEquipGradeUpAskPopup. Both switches pair them the same way.
            case POPUPNAME_E.HeroEquipGardeUpAskPopup:
                m_HeroEquipGradeUpAskPopup.Hide(true);
                break;
            case POPUPNAME_E.AskWakeUpReincarnationPopup:
                m_AskWakeUpReincarnationPopup.Hide(true);
                break;
            // TrainingSchoolPopup is paired with the field m_TrainingShcoolPopup in both switches.
            case POPUPNAME_E.TrainingSchoolPopup:
                m_TrainingShcoolPopup.Hide(true);
                break;
            case POPUPNAME_E.TrainingAskPopup:
                m_TrainingAskPopup.Hide(true);
                break;
            case POPUPNAME_E.ArenaResetPopup:
                m_ArenaResetPopup.Hide(true);
                break;
            case POPUPNAME_E.CustomerCenterPopup:
                m_CustomerCenterPopup.Hide(true);
                break;
            case POPUPNAME_E.GameTermsPopup:
                m_GameTermsPopup.Hide(true);
                break;
            case POPUPNAME_E.FusionExchangePopup:
                m_FusionExchangePopup.Hide(true);
                break;
            case POPUPNAME_E.FusionExtractionPopup:
                m_FusionExtractionPopup.Hide(true);
                break;
            case POPUPNAME_E.FusionExtractionCompletePopup:
                m_FusionExtractionCompletePopup.Hide(true);
                break;
            case POPUPNAME_E.FusionSoulStoneInvenPopup:
                m_FusionSoulStoneInvenPopup.Hide(true);
                break;
            case POPUPNAME_E.GuildJoinStateChangePopup:
                m_GuildJoinStateChangePopup.Hide(true);
                break;
            case POPUPNAME_E.GuildChangeLevelPopup:
                m_GuildChangeLevelPopup.Hide(true);
                break;
            case POPUPNAME_E.ChangeUserNamePopup:
                m_ChangeUserNamePopup.Hide(true);
                break;
            case POPUPNAME_E.NotificationPopup:
                m_NotificationPopup.Hide(true);
                break;
            case POPUPNAME_E.LordMemoryPopup:
                m_LordMemoryPopup.Hide(true);
                break;
            case POPUPNAME_E.EventPopup:
                m_EventPopup.Hide(true);
                break;
            case POPUPNAME_E.GuildKickPopup:
                m_GuildKickPopup.Hide(true);
                break;
            case POPUPNAME_E.GoldenIslandReadyPopup:
                m_GoldenIslandReadyPopup.Hide(true);
                break;
            case POPUPNAME_E.GoldenIslandBeforeRankingPopup:
                m_GoldenIslandBeforeRankingPopup.Hide(true);
                break;
            case POPUPNAME_E.LegendEquipCashMakeAskPopup:
                m_LegendEquipCashMakeAskPopup.Hide(true);
                break;
            case POPUPNAME_E.LegendEquipInvenPopup:
                m_LegendEquipInvenPopup.Hide(true);
                break;
            case POPUPNAME_E.LegendEquipChangePopup:
                m_LegendEquipChangePopup.Hide(true);
                break;
            case POPUPNAME_E.GoldenIslandLeagueRewardInfoPopup:
                m_GoldenIslandLeagueRewardInfoPopup.Hide(true);
                break;
            case POPUPNAME_E.LegendEquipReinforcePopup:
                m_LegendEquipReinforcePopup.Hide(true);
                break;
            case POPUPNAME_E.SoulStoneSellPopup:
                m_SoulStoneSellPopup.Hide(true);
                break;
            case POPUPNAME_E.TutorialEndPopup:
                m_TutorialEndPopup.Hide(true);
                break;
            case POPUPNAME_E.SelectHeroSummonPopup:
                m_SelectHeroSummonPopup.Hide(true);
                break;
            case POPUPNAME_E.AdventureCrownRewardPopup:
                m_AdventureCrownRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.ActCrownRewardPopup:
                m_ActCrownRewardPopup.Hide(true);
                break;
            case POPUPNAME_E.TutorialRewardPopup:
                m_TutorialRewardPopup.Hide(true);
                break;
        }

        // For these seven kinds the shared background is left in whatever state it already had, so
        // closing one of them does not switch it off. Every other kind turns it off, including
        // kinds with no case above. A kind that should leave the background alone has to be added
        // to this condition, not only to the switch.
        if (PopupKind != POPUPNAME_E.TermsNotSatisfyPopup &&
            PopupKind != POPUPNAME_E.LordLevelUpPopup &&
            PopupKind != POPUPNAME_E.HeroViewPopup &&
            PopupKind != POPUPNAME_E.HeroPlaceEquipGradeUpPopup &&
            PopupKind != POPUPNAME_E.HeroUpgradePopup &&
            PopupKind != POPUPNAME_E.LegendEquipItemGetPopup &&
            PopupKind != POPUPNAME_E.TutorialRewardPopup)
            mg_PopupBackGround.SetActive(false);
    }
    /// <summary>
    /// Maps a popup kind to the GameObject of its component field and changes no state.
    /// HeroPlaceEquipGradeUpPopup, LegendEquipItemGetPopup and GoldenIslandLeagueRewardInfoPopup
    /// have cases in HidePopup but none here. Those three, NONE and any other unmapped kind return
    /// null, so callers have to handle a null result.
    /// </summary>
    public GameObject BeforePopupGameObject(POPUPNAME_E PopupKind)
    {
        // Each case returns the gameObject of the same field that HidePopup hides for that kind.
        // The two switches stay matched only when both are edited together for a new popup kind.
        switch (PopupKind)
        {
            case POPUPNAME_E.UserInfoPopup:
                // Returns the scene object rather than the component, so callers work with the
                // GameObject itself.
                return m_UserInfoPopup.gameObject;
            case POPUPNAME_E.EquipUpgradePopup:
                return m_EquipUpgradePopup.gameObject;
            case POPUPNAME_E.DayRewardPopup:
                return m_DayRewardPopup.gameObject;
            case POPUPNAME_E.OptionPopup:
                return m_OptionPopup.gameObject;
            case POPUPNAME_E.HeroSummonPopup:
                return m_HeroSummonPopup.gameObject;
            case POPUPNAME_E.HeroBoardPopup:
                return m_HeroBoardPopup.gameObject;
            case POPUPNAME_E.UseFoodHeroPopup:
                return m_UseFoodHeroPopup.gameObject;
            case POPUPNAME_E.RankingListPopup:
                return m_RankingListPoup.gameObject;
            case POPUPNAME_E.NineUnitSelectPopup:
                return m_NineUnitSelectPopup.gameObject;
            case POPUPNAME_E.HeroEquipReinforcePopup:
                return m_HeroEquipReinforcePopup.gameObject;
            case POPUPNAME_E.HeroUpgradePopup:
                return m_HeroUpgradePopup.gameObject;
            case POPUPNAME_E.HeroGradeUpPopup:
                return m_HeroGradeUpPopup.gameObject;
            case POPUPNAME_E.LordLevelUpPopup:
                return m_LordLevelUpPopup.gameObject;
            case POPUPNAME_E.ShopBuyResultPopup:
                return m_ShopBuyResultPopup.gameObject;
            case POPUPNAME_E.TermsNotSatisfyPopup:
                return m_TermsNotSatisfyPopup.gameObject;
            case POPUPNAME_E.AutoBattleRewardPopup:
                return m_AutoBattleRewardPopup.gameObject;
            case POPUPNAME_E.MailDetailPopup:
                return m_MailDetailPopup.gameObject;
            case POPUPNAME_E.AchievementRewardPopup:
                return m_AchievementRewardPopup.gameObject;
            case POPUPNAME_E.ChangePortraitPopup:
                return m_ChangePortraitPopup.gameObject;
            case POPUPNAME_E.SkillGemBuyPopup:
                return m_SkillGemBuyPopup.gameObject;
            case POPUPNAME_E.HeroPlaceFoodPopup:
                return m_HeroPlaceFoodPopup.gameObject;
            case POPUPNAME_E.CharacterGetStagePopup:
                return m_CharacterGetStagePopup.gameObject;
            case POPUPNAME_E.HeroViewPopup:
                return m_HeroViewPopup.gameObject;
            case POPUPNAME_E.ArenaLogListPopup:
                return m_ArenaLogListPopup.gameObject;
            case POPUPNAME_E.CoinExchangeResultPopup:
                return m_CoinExchangeResultPopup.gameObject;
            case POPUPNAME_E.ChoosePopup:
                return m_ChoosePopup.gameObject;
            case POPUPNAME_E.SelectGuildMarkPopup:
                return m_SelectGuildMarkPopup.gameObject;
            case POPUPNAME_E.GuildDinnerPopup:
                return m_GuildDinnerPopup.gameObject;
            case POPUPNAME_E.GiveGuildReaderPopup:
                return m_GiveGuildReaderPopup.gameObject;
            case POPUPNAME_E.GuildBreakPopup:
                return m_GuildBreakPopup.gameObject;
            case POPUPNAME_E.SoulStoneEquipOutPopup:
                return m_SoulStoneEquipOutPopup.gameObject;
            case POPUPNAME_E.SoulStoneReinforcePopup:
                return m_SoulStoneReinforcePopup.gameObject;
            case POPUPNAME_E.SoulStoneChangePopup:
                return m_SoulStoneChangePopup.gameObject;
            case POPUPNAME_E.GuildWithdrawalPopup:
                return m_GuildWithdrawalPopup.gameObject;
            case POPUPNAME_E.MagicsocietyPopup:
                return m_MagicsocietyPopup.gameObject;
            case POPUPNAME_E.MinePopup:
                return m_MinePopup.gameObject;
            case POPUPNAME_E.PortPopup:
                return m_PortPopup.gameObject;
            case POPUPNAME_E.TownPopup:
                return m_TownPopup.gameObject;
            case POPUPNAME_E.InventoryAutoSellPopup:
                return m_InventoryAutoSellPopup.gameObject;
            case POPUPNAME_E.AbyssRewardListPopup:
                return m_AbyssRewardListPopup.gameObject;
            case POPUPNAME_E.ItemSellPopup:
                return m_ItemSellPopup.gameObject;
            case POPUPNAME_E.HelpPopup:
                return m_HelpPopup.gameObject;
            case POPUPNAME_E.HeroStoryLastRewardPopup:
                return m_HeroStoryLastRewardPopup.gameObject;
            case POPUPNAME_E.HeroStoryGiveUpPopup:
                return m_HeroStoryGiveUpPopup.gameObject;
            case POPUPNAME_E.HeroUpGradeAskPopup:
                return m_HeroUpGradeAskPopup.gameObject;
            case POPUPNAME_E.HeroEquipGardeUpAskPopup:
                return m_HeroEquipGradeUpAskPopup.gameObject;
            case POPUPNAME_E.AskWakeUpReincarnationPopup:
                return m_AskWakeUpReincarnationPopup.gameObject;
            case POPUPNAME_E.TrainingSchoolPopup:
                return m_TrainingShcoolPopup.gameObject;
            case POPUPNAME_E.TrainingAskPopup:
                return m_TrainingAskPopup.gameObject;
            case POPUPNAME_E.ArenaResetPopup:
                return m_ArenaResetPopup.gameObject;
            case POPUPNAME_E.CustomerCenterPopup:
                return m_CustomerCenterPopup.gameObject;
            case POPUPNAME_E.GameTermsPopup:
                return m_GameTermsPopup.gameObject;
            case POPUPNAME_E.FusionExchangePopup:
                return m_FusionExchangePopup.gameObject;
            case POPUPNAME_E.FusionExtractionPopup:
                return m_FusionExtractionPopup.gameObject;
            case POPUPNAME_E.FusionExtractionCompletePopup:
                return m_FusionExtractionCompletePopup.gameObject;
            case POPUPNAME_E.FusionSoulStoneInvenPopup:
                return m_FusionSoulStoneInvenPopup.gameObject;
            case POPUPNAME_E.GuildJoinStateChangePopup:
                return m_GuildJoinStateChangePopup.gameObject;
            case POPUPNAME_E.GuildChangeLevelPopup:
                return m_GuildChangeLevelPopup.gameObject;
            case POPUPNAME_E.ChangeUserNamePopup:
                return m_ChangeUserNamePopup.gameObject;
            case POPUPNAME_E.NotificationPopup:
                return m_NotificationPopup.gameObject;
            case POPUPNAME_E.LordMemoryPopup:
                return m_LordMemoryPopup.gameObject;
            case POPUPNAME_E.EventPopup:
                return m_EventPopup.gameObject;
            case POPUPNAME_E.GuildKickPopup:
                return m_GuildKickPopup.gameObject;
            case POPUPNAME_E.GoldenIslandReadyPopup:
                return m_GoldenIslandReadyPopup.gameObject;
            case POPUPNAME_E.LegendEquipCashMakeAskPopup:
                return m_LegendEquipCashMakeAskPopup.gameObject;
            case POPUPNAME_E.LegendEquipInvenPopup:
                return m_LegendEquipInvenPopup.gameObject;
            case POPUPNAME_E.LegendEquipChangePopup:
                return m_LegendEquipChangePopup.gameObject;
            case POPUPNAME_E.LegendEquipReinforcePopup:
                return m_LegendEquipReinforcePopup.gameObject;
            case POPUPNAME_E.SoulStoneSellPopup:
                return m_SoulStoneSellPopup.gameObject;
            case POPUPNAME_E.TutorialEndPopup:
                return m_TutorialEndPopup.gameObject;
            // This case sits after TutorialEndPopup here, unlike its place in HidePopup. Order
            // does not change the result because each kind has exactly one case.
            case POPUPNAME_E.GoldenIslandBeforeRankingPopup:
                return m_GoldenIslandBeforeRankingPopup.gameObject;
            case POPUPNAME_E.SelectHeroSummonPopup:
                return m_SelectHeroSummonPopup.gameObject;
            case POPUPNAME_E.AdventureCrownRewardPopup:
                return m_AdventureCrownRewardPopup.gameObject;
            case POPUPNAME_E.ActCrownRewardPopup:
                return m_ActCrownRewardPopup.gameObject;
            // TutorialRewardPopup is one of the seven kinds whose closing leaves the background as
            // it was. This lookup does not touch the background either way.
            case POPUPNAME_E.TutorialRewardPopup:
                return m_TutorialRewardPopup.gameObject;
            // Reached for NONE and for each kind without a case above. The method returns null
            // instead of throwing.
            default:
                return null;
        }
    }

}
