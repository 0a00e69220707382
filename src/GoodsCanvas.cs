/*
 * Drives the top currency bar and the collapsible right-side menu. RefreshMain fills the gold,
 * gem, friendship, black stone and abyss labels when it is called. Update runs every frame: it
 * handles the Escape key, updates the black stone regeneration timer, sets the badge on the
 * collapsed right button and shows or hides the notification button. Awake sets the static
 * s_Instance and OnDestroy clears it, so other code can reach the live canvas. Click handlers open
 * menus and popups through UIManager, and bRightBtnFlag holds whether the right menu is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 재화 바
/// </summary>
public class GoodsCanvas : MonoBehaviour
{
    public Text ml_Gold;
    public Text ml_Gem;
    public Text ml_Work;
    public Text ml_BlackStone;
    public Text ml_Abyss;
    public Text ml_BlackStoneTime;
    public GameObject mg_InvenActLock;
    public GameObject m_BlackStoneBtn;

    /// <summary>
    /// ChangeGoods indexes this array: slot 0 shows for BlackStone, slot 1 for FriendShip and slot
    /// 2 for Abyss, so it needs at least three entries.
    /// </summary>
    public GameObject[] mg_MainSceneKindGoods;
    public GameObject mg_HeroNotifyIcon;
    public GameObject mg_InvenNotifyIcon;
    public GameObject mg_AchievementNotifyIcon;
    public GameObject mg_MailNotifyIcon;

    public Image rightBtnImage;
    public GameObject rightBtnMenu;
    public GameObject rightBtnNoti;

    public Sprite rightBtnOpenSprite;
    public Sprite rightBtnCloseSprite;

    public GameObject optionBtn;
    public GameObject notiBtnObj;

    /// <summary>
    /// When true, UpdateInputKey ignores Escape before any popup or quit handling is reached.
    /// </summary>
    public bool bNotClickEscape = false;

    public static GoodsCanvas s_Instance = null;

    /// <summary>
    /// True means the right menu is expanded; it changes only through ClickRightMenuBtn and
    /// SetRightMenu, which both call RefreshRightMenu so the sprite and objects stay in step.
    /// </summary>
    [HideInInspector]
    public bool bRightBtnFlag = true;

    void Awake()
    {
        s_Instance = this;
    }
    // ----------------------------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        s_Instance = null;
    }

    // ----------------------------------------------------------------------------------------------------------------
    void Start ()
    {
        // Start shows the black stone counter slot and opens the right menu.
        ChangeGoods(GoodsKind_E.BlackStone);

        SetRightMenu(true);

        // The inventory lock overlay shows while GetNormalAdventureClear(1001, 100108) returns
        // false; CheckInvenNotify and ClickInventoryMenu use the same check.
        mg_InvenActLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108) ? true : false);
    }

    void Update ()
    {
        // Restores the static reference if it was cleared while this object is still alive.
        if (s_Instance == null)
        {
            s_Instance = this;
        }

        UpdateInputKey();
        RefreshBlackStone();
        // Recomputed every frame, so the badge state RefreshRightMenu sets on collapsing lasts at
        // most until the next Update.
        SetRightMenuBtnNoti();
        SetNotiBtn();
	}
    public void SetNotiBtn()
    {
        if(EpicTales.s_Instance != null)
        {
            // SetActive is called only when the button's state has to change; nothing happens
            // while EpicTales.s_Instance is null.
            if(EpicTales.s_Instance.notificationList.Count > 0)
            {
                if(notiBtnObj.activeSelf == false)
                {
                    notiBtnObj.gameObject.SetActive(true);
                }
            }
            else
            {
                if (notiBtnObj.activeSelf == true)
                {
                    notiBtnObj.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ReincarnationTest()
    {
        // Builds a BaseObj locally with grade 4 and the heroElementDic entry keyed 2101, then
        // hands it to UIManager to play the reincarnation effect.
        BaseObj objIon = new BaseObj(101);
        objIon.m_iGrade = 4;
        objIon.heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[2101];
        UIManager.s_Instance.ShowReincarnationEff(objIon);
    }


    // ----------------------------------------------------------------------------------------------------------------
    public void RefreshBlackStone()
    {
        // The countdown shows only while the stone count is below its basic cap; at or above the
        // cap, or with no EpicTales instance, the label reads MAX.
        if (EpicTales.s_Instance != null && EpicTales.s_Instance.m_iBlackStone < EpicTales.s_Instance.m_iBasicBlackStone)
        {
            // Fractional seconds are dropped and 1 is added, so 125.4 becomes 126 and prints 2:06,
            // while 59.9 becomes 60 and prints 1:00; minutes are not zero-padded.
            int im_iBlackStoneTime = (int)EpicTales.s_Instance.m_fBlackStoneTime + 1;
            int iMinute = im_iBlackStoneTime / 60;
            int iTime = im_iBlackStoneTime % 60;
            ml_BlackStoneTime.text = string.Format("{0:0}:{1:00}", iMinute, iTime);
        }
        else
        {
            ml_BlackStoneTime.text = "MAX";
        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    void SetRightMenuBtnNoti()
    {
        // An expanded menu never shows the badge; collapsed, the badge is on if any of the hero,
        // inventory, achievement or mail icons is active.
        if (rightBtnMenu.activeSelf == true)
            rightBtnNoti.SetActive(false);
        else
        {
            if (mg_HeroNotifyIcon.activeSelf ||
                mg_InvenNotifyIcon.activeSelf ||
                mg_AchievementNotifyIcon.activeSelf ||
                mg_MailNotifyIcon.activeSelf
                )
                rightBtnNoti.SetActive(true);
            else
                rightBtnNoti.SetActive(false);
        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    void UpdateInputKey()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (bNotClickEscape == true)
                return;

            // An open warning popup takes the Escape before the loading and tutorial checks.
            if (EpicTales.s_Instance.warningPopup.gameObject.activeSelf == true)
            {
                EpicTales.s_Instance.warningPopup.InputEscape();
                return;
            }

            if (EpicTales.s_Instance != null)
            {
                // Escape does nothing while the network loading indicator is active or a tutorial
                // is running.
                if (EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf == true || EpicTales.s_Instance.isTutorial == true)
                    return;
            }

            // Only the first matching case acts on each press: banner, then the hero view, terms,
            // lord level-up, equip grade-up and hero upgrade popups, then the menu/popup stack,
            // and last the quit popup.
            if (EpicTales.s_Instance.isBannerOpen == true)
                EpicTales.s_Instance.m_BannerPopupMgr.OnHide();
            else if(UIManager.s_Instance.m_HeroViewPopup != null && UIManager.s_Instance.m_HeroViewPopup.gameObject.activeSelf == true)
                UIManager.s_Instance.m_HeroViewPopup.HidePopup();
            else if (UIManager.s_Instance.m_TermsNotSatisfyPopup != null && UIManager.s_Instance.m_TermsNotSatisfyPopup.gameObject.activeSelf == true)
                UIManager.s_Instance.m_TermsNotSatisfyPopup.HidePopup();
            else if (UIManager.s_Instance.m_LordLevelUpPopup != null && UIManager.s_Instance.m_LordLevelUpPopup.gameObject.activeSelf == true)
                UIManager.s_Instance.m_LordLevelUpPopup.HidePopup();
            else if (UIManager.s_Instance.m_HeroPlaceEquipGradeUpPopup != null && UIManager.s_Instance.m_HeroPlaceEquipGradeUpPopup.gameObject.activeSelf == true)
                UIManager.s_Instance.m_HeroPlaceEquipGradeUpPopup.HidePopup();
            else if (UIManager.s_Instance.m_HeroUpgradePopup != null && UIManager.s_Instance.m_HeroUpgradePopup.gameObject.activeSelf == true)
                UIManager.s_Instance.m_HeroUpgradePopup.HidePopup();
            else if (UIManager.s_Instance.GetIsShowMenuORPopup() == true)
            {
                // With no popup state Escape hides the current menu; otherwise it closes the popup
                // when GetActivePopup reports one and falls back to hiding the menu.
                if (UIManager.s_Instance.getPopupState() == POPUPNAME_E.NONE)
                {
                    UIManager.s_Instance.NowMenuHide();
                }
                else
                {

                    if (UIManager.s_Instance.GetActivePopup() == true)
                    {
                        UIManager.s_Instance.IsShowPopupHideForEscape();
                    }
                    else
                    {
                        UIManager.s_Instance.NowMenuHide();
                    }
                }
            }
            else if (EpicTales.s_Instance.gameQuitPopup != null)
            {

                // Reached only when no menu or popup is showing; each Escape flips the quit popup
                // between shown and hidden.
                if (EpicTales.s_Instance.gameQuitPopup.activeSelf == true)
                    EpicTales.s_Instance.gameQuitPopup.SetActive(false);
                else
                    EpicTales.s_Instance.gameQuitPopup.SetActive(true);
            }

        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void RefreshMain(bool bRefresh = false)
    {
        // Labels are written through s_Instance, and the n0 format adds group separators, so
        // 1234567 prints as 1,234,567 under a culture that uses commas.
        s_Instance.ml_Gold.text = EpicTales.s_Instance.m_iGold.ToString("n0");
        s_Instance.ml_Gem.text = EpicTales.s_Instance.m_iGem.ToString("n0");
        s_Instance.ml_Work.text = EpicTales.s_Instance.m_iFriendShip.ToString("n0");
        // Shows the current count over the basic cap, such as 12/60; only the current value gets
        // group separators.
        s_Instance.ml_BlackStone.text = string.Format("{0}/{1}", EpicTales.s_Instance.m_iBlackStone.ToString("n0"), EpicTales.s_Instance.m_iBasicBlackStone);
        // Shows remaining tickets as the maximum minus m_iAbyssTicket: with a maximum of 5 and
        // m_iAbyssTicket 2 the label reads 3/5.
        s_Instance.ml_Abyss.text = string.Format("{0}/{1}", Const.c_iMaxAbyssTicket - EpicTales.s_Instance.m_iAbyssTicket, Const.c_iMaxAbyssTicket);
        StartCoroutine(CoRefreshMain());
    }
    // ----------------------------------------------------------------------------------------------------------------
    IEnumerator CoRefreshMain()
    {
        // Waits one frame, then switches each label off and on again; re-enabling a UI Graphic
        // marks it dirty, so it is rebuilt with the new text.
        yield return null;
        s_Instance.ml_Gold.enabled = false;
        s_Instance.ml_Gold.enabled = true;
        s_Instance.ml_Gem.enabled = false;
        s_Instance.ml_Gem.enabled = true;
        s_Instance.ml_Work.enabled = false;
        s_Instance.ml_Work.enabled = true;
        s_Instance.ml_BlackStone.enabled = false;
        s_Instance.ml_BlackStone.enabled = true;
        s_Instance.ml_BlackStoneTime.enabled = false;
        s_Instance.ml_BlackStoneTime.enabled = true;
        s_Instance.ml_Abyss.enabled = false;
        s_Instance.ml_Abyss.enabled = true;
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ChangeGoods(GoodsKind_E kind)
    {
        // Any kind other than these three leaves all three slots as they are.
        switch (kind)
        {
            case GoodsKind_E.BlackStone:
                mg_MainSceneKindGoods[0].SetActive(true);
                mg_MainSceneKindGoods[1].SetActive(false);
                mg_MainSceneKindGoods[2].SetActive(false);
                break;
            case GoodsKind_E.FriendShip:
                mg_MainSceneKindGoods[0].SetActive(false);
                mg_MainSceneKindGoods[1].SetActive(true);
                mg_MainSceneKindGoods[2].SetActive(false);
                break;
            case GoodsKind_E.Abyss:
                mg_MainSceneKindGoods[0].SetActive(false);
                mg_MainSceneKindGoods[1].SetActive(false);
                mg_MainSceneKindGoods[2].SetActive(true);
                break;
        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void CheckHeroNotify()
    {
        if (EpicTales.s_Instance.m_InfoNotifyData.getHeroPartyNotify() == true)
            mg_HeroNotifyIcon.SetActive(true);
        else
            mg_HeroNotifyIcon.SetActive(false);
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void CheckInvenNotify()
    {
        // The inventory badge stays hidden until the clear check passes, whatever getHaveBuyItem
        // returns.
        if (EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108) == false)
        {
            mg_InvenNotifyIcon.SetActive(false);
        }
        else
        {
            if (EpicTales.s_Instance.m_InfoNotifyData.getHaveBuyItem() == true)
                mg_InvenNotifyIcon.SetActive(true);
            else
                mg_InvenNotifyIcon.SetActive(false);
        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void CheckAchievementNotify()
    {
        if (EpicTales.s_Instance.m_InfoNotifyData.getAchievementNotifyCheck() == true)
            mg_AchievementNotifyIcon.SetActive(true);
        else
            mg_AchievementNotifyIcon.SetActive(false);
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickRightMenuBtn()
    {
        bRightBtnFlag = !bRightBtnFlag;
        RefreshRightMenu();
    }
    public void SetRightMenu(bool bFlag)
    {
        bRightBtnFlag = bFlag;
        RefreshRightMenu();
    }
    // ----------------------------------------------------------------------------------------------------------------
    void RefreshRightMenu()
    {
        // Expanded: close sprite, menu shown, badge hidden. Collapsed: open sprite, menu hidden,
        // badge shown until SetRightMenuBtnNoti recomputes it on the next frame.
        if (bRightBtnFlag)
        {
            rightBtnImage.sprite = rightBtnCloseSprite;
            rightBtnMenu.SetActive(true);
            rightBtnNoti.SetActive(false);
        }
        else
        {
            rightBtnImage.sprite = rightBtnOpenSprite;
            rightBtnMenu.SetActive(false);
            rightBtnNoti.SetActive(true);
        }
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickHeroHolyPlace()
    {
        // If the target is already showing, the button only collapses the right menu instead of
        // reopening it; the mission, mail and inventory handlers work the same way.
        if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
        {
            SetRightMenu(false);
            return;
        }
        UIManager.s_Instance.mi_SelectHeroCanvasVnum = 0;
        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickMissionPopup()
    {
        if (UIManager.s_Instance.m_AchievementMenu != null && UIManager.s_Instance.m_AchievementMenu.gameObject.activeSelf == true)
        {
            SetRightMenu(false);
            return;
        }
        UIManager.s_Instance.ShowMenu(MENUNAME_E.AchievementMenu);
        UIManager.s_Instance.m_AchievementMenu.SettingMenu();
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickNotiBtn()
    {
        // Popups open without the already-open check that menus get.
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NotificationPopup, false);
        UIManager.s_Instance.m_NotificationPopup.SettingPopup();
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickOptionPopup()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.OptionPopup, false);
        UIManager.s_Instance.m_OptionPopup.SettingPopup();
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickMailPopup()
    {
        if (UIManager.s_Instance.m_MailMenu != null && UIManager.s_Instance.m_MailMenu.gameObject.activeSelf == true)
        {
            SetRightMenu(false);
            return;
        }
        UIManager.s_Instance.ShowMenu(MENUNAME_E.MailMenu);
        UIManager.s_Instance.m_MailMenu.SettingMenu();
    }
    // ----------------------------------------------------------------------------------------------------------------
    public void ClickInventoryMenu()
    {
        if (EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108) == false)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            // While the clear check fails, this shows a notice built from translated string 6082
            // with the arguments 1 and 8, and opens nothing else.
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082),1, 8));
            return;
        }

        if (UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf == true)
        {
            SetRightMenu(false);
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.InventoryMenu);
        UIManager.s_Instance.m_InventoryMenu.SettingMenu(true);


    }

    public void ClickShowChatWindow()
    {
        EpicTales.s_Instance.chatCanvas.ShowChatWindow();
    }

}
