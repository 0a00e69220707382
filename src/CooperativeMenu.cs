/*
 * Tabbed container for six friend panels, with tab indices 0 to 5 each tied to one panel field and
 * one button image. ClickMenuBtn and SettingMenu both run ChangeBtnImage and then ChangeMenu with
 * the same index, and currentBtnNum remembers which tab is open between calls. ChangeMenu hides
 * every panel it holds, then shows the chosen one. On the first selection of a panel, ChangeMenu
 * creates it from a prefab under bgObj. Most panels then get SettingMenu so they reload their
 * data. Enabling and disabling the whole menu switches the GoodsCanvas currency display between
 * FriendShip and BlackStone.
 */
using UnityEngine;
using UnityEngine.UI;

public class CooperativeMenu : UIMenu
{
    /// <summary>
    /// Only the selected tab's button gets activeSprite; ChangeBtnImage gives every other button
    /// disActiveSprite.
    /// </summary>
    public Sprite activeSprite;
    public Sprite disActiveSprite;

    /// <summary>
    /// Parent for panels created on first use; their local scale and position are reset after
    /// parenting so they sit at this object's origin.
    /// </summary>
    public GameObject bgObj;
    /// <summary>
    /// These panel fields may start null; ChangeMenu assigns each one the first time its tab is
    /// chosen and reuses it afterwards. RecruitmentMenu reads cooperativeMemberMenu's friend list
    /// through this field.
    /// </summary>
    public CooperativeMemberMenu cooperativeMemberMenu;
    public RecruitmentMenu recruitmentMenu;
    public FriendShopMenu friendShopMenu;
    /// <summary>
    /// Held as a plain GameObject rather than a component, so tab 3 only toggles it and calls no
    /// SettingMenu on it.
    /// </summary>
    public GameObject friendInviteMenu;

    public KakaoFriendMenu kakaoFriendMenu;
    public KakaoFriendInviteMenu kakaoFriendInviteMenu;

    public Image cooperativeBtn;
    public Image recruitmentBtn;
    public Image friendShopBtn;
    public Image inviteBtn;
    public Image kakaoFriendBtn;
    public Image kakaoInviteBtn;

    /// <summary>
    /// Current tab index, expected 0 to 5. Any other value leaves every panel hidden and every
    /// button showing disActiveSprite.
    /// </summary>
    public int currentBtnNum;

    /// <summary>
    /// The invite button and both Kakao buttons start hidden. ChangeBtnImage still assigns sprites
    /// to their images.
    /// </summary>
    void Awake()
    {
        inviteBtn.gameObject.SetActive(false);

        kakaoFriendBtn.gameObject.SetActive(false);
        kakaoInviteBtn.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Switches the shared goods bar to the FriendShip currency while this menu is open;
        // OnDisable switches it back.
        GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.FriendShip);
        GoodsCanvas.s_Instance.RefreshMain(false);
    }

    void OnDisable()
    {
        // Skips the restore when GoodsCanvas has no instance at the moment this menu is disabled.
        if(null != GoodsCanvas.s_Instance)
        {
            GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.BlackStone);
        }
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.CooperativeMenu);   
    }

    /// <summary>
    /// Clears the friend and gift notice flags. The notify icon then follows bReqFriend alone, so
    /// it stays lit while incoming requests are flagged.
    /// </summary>
    void OffNoti()
    {
        EpicTales.s_Instance.bMyFriend     = false;
        EpicTales.s_Instance.bFriendGift   = false;
        MainMenuLowBtnManager.sInstance.mg_CooperativeNotifyIcon.SetActive(EpicTales.s_Instance.bReqFriend);
    }

    /// <summary>
    /// Unlike ClickMenuBtn there is no same-tab check, so the open tab is always rebuilt and its
    /// SettingMenu rerun.
    /// </summary>
    public void SettingMenu()
    {
        OffNoti();
        ChangeBtnImage(currentBtnNum);
        ChangeMenu(currentBtnNum);
    }

    public void ClickMenuBtn(int btnNum)
    {
        // Clicking the already open tab does nothing. For example, with currentBtnNum 1, clicking
        // 1 returns without a second network reload.
        if(currentBtnNum == btnNum)
        {
            return;
        }

        currentBtnNum = btnNum;
        ChangeBtnImage(btnNum);
        ChangeMenu(btnNum);
    }

    /// <summary>
    /// Every existing panel is hidden first, so at most one panel is active after the switch.
    /// </summary>
    private void ChangeMenu(int num)
    {
        if(cooperativeMemberMenu != null)
        {
            cooperativeMemberMenu.gameObject.SetActive(false);
        }

        if(recruitmentMenu != null)
        {
            recruitmentMenu.gameObject.SetActive(false);
        }

        if(friendShopMenu != null)
        {
            friendShopMenu.gameObject.SetActive(false);
        }

        if(friendInviteMenu != null)
        {
            friendInviteMenu.gameObject.SetActive(false);
        }

        if(kakaoFriendMenu != null)
        {
            kakaoFriendMenu.gameObject.SetActive(false);
        }

        if(kakaoFriendInviteMenu != null)
        {
            kakaoFriendInviteMenu.gameObject.SetActive(false);
        }

        switch(num)
        {
            case 0:
                // First use: load the prefab, instantiate it, and keep the component. A new
                // instance is not SetActive(true) here, so it keeps the prefab's active state.
                if(cooperativeMemberMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/CooperativeMemberMenu") as GameObject;

                    var goMenu                      = GameObject.Instantiate(obj);
                    cooperativeMemberMenu           = goMenu.GetComponent<CooperativeMemberMenu>();
                    // SetParent keeps world position by default, which can change local scale and
                    // position; the two resets after it undo that.
                    cooperativeMemberMenu.transform.SetParent(bgObj.transform);
                    cooperativeMemberMenu.transform.localScale      = Vector3.one;
                    cooperativeMemberMenu.transform.localPosition   = Vector3.zero;
                }
                else
                {
                    cooperativeMemberMenu.gameObject.SetActive(true);
                }

                // Runs for both a new and a reused panel, so the list is refreshed on every visit
                // to tab 0.
                cooperativeMemberMenu.SettingMenu();
            break;

            case 1:
                if(recruitmentMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/RecruitmentMenu") as GameObject;

                    var goMenu                  = GameObject.Instantiate(obj);
                    recruitmentMenu             = goMenu.GetComponent<RecruitmentMenu>();
                    recruitmentMenu.transform.SetParent(bgObj.transform);
                    recruitmentMenu.transform.localScale     = Vector3.one;
                    recruitmentMenu.transform.localPosition  = Vector3.zero;
                }
                else
                {
                    recruitmentMenu.gameObject.SetActive(true);
                }

                recruitmentMenu.SettingMenu();
            break;

            // The shop panel gets no SettingMenu call; its only setup is its own Awake.
            case 2:
                if(friendShopMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/FriendShopMenu") as GameObject;

                    var goMenu          = GameObject.Instantiate(obj);
                    friendShopMenu      = goMenu.GetComponent<FriendShopMenu>();
                    friendShopMenu.transform.SetParent(bgObj.transform);
                    friendShopMenu.transform.localScale     = Vector3.one;
                    friendShopMenu.transform.localPosition  = Vector3.zero;
                }
                else
                {
                    friendShopMenu.gameObject.SetActive(true);
                }
            break;

            case 3:
                if(friendInviteMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/FriendInviteMenu") as GameObject;

                    var goMenu          = GameObject.Instantiate(obj);
                    friendInviteMenu      = goMenu;
                    friendInviteMenu.transform.SetParent(bgObj.transform);
                    friendInviteMenu.transform.localScale     = Vector3.one;
                    friendInviteMenu.transform.localPosition  = Vector3.zero;
                }
                else
                {
                    friendInviteMenu.SetActive(true);
                }
            break;

            case 4:
                if(kakaoFriendMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/KakaoFriendMenu") as GameObject;

                    var goMenu          = GameObject.Instantiate(obj);
                    kakaoFriendMenu      = goMenu.GetComponent<KakaoFriendMenu>();
                    kakaoFriendMenu.transform.SetParent(bgObj.transform);
                    kakaoFriendMenu.transform.localScale     = Vector3.one;
                    kakaoFriendMenu.transform.localPosition  = Vector3.zero;
                }
                else
                {
                    kakaoFriendMenu.gameObject.SetActive(true);
                }

                kakaoFriendMenu.SettingMenu();
            break;

            case 5:
                if(kakaoFriendInviteMenu == null)
                {
                    var obj = BundleResources.Load("Prefabs/UI/Menu/KakaoFriendInviteMenu") as GameObject;

                    var goMenu              = GameObject.Instantiate(obj);
                    kakaoFriendInviteMenu   = goMenu.GetComponent<KakaoFriendInviteMenu>();
                    kakaoFriendInviteMenu.transform.SetParent(bgObj.transform);
                    kakaoFriendInviteMenu.transform.localScale     = Vector3.one;
                    kakaoFriendInviteMenu.transform.localPosition  = Vector3.zero;
                }
                else
                {
                    kakaoFriendInviteMenu.gameObject.SetActive(true);
                }

                kakaoFriendInviteMenu.SettingMenu();
            break;
        }
    }

    /// <summary>
    /// Resets all six buttons to disActiveSprite and then lights only the button matching num.
    /// </summary>
    private void ChangeBtnImage(int num)
    {
        cooperativeBtn.sprite   = disActiveSprite;
        recruitmentBtn.sprite   = disActiveSprite;
        friendShopBtn.sprite    = disActiveSprite;
        inviteBtn.sprite        = disActiveSprite;
        kakaoFriendBtn.sprite   = disActiveSprite;
        kakaoInviteBtn.sprite   = disActiveSprite;

        switch(num)
        {
            case 0:
                cooperativeBtn.sprite   = activeSprite;
            break;

            case 1:
                recruitmentBtn.sprite   = activeSprite;
            break;

            case 2:
                friendShopBtn.sprite    = activeSprite;
            break;

            case 3:
                inviteBtn.sprite        = activeSprite;
            break;

            case 4:
                kakaoFriendBtn.sprite   = activeSprite;
            break;

            case 5:
                kakaoInviteBtn.sprite   = activeSprite;
            break;
        }
    }
}
