/*
 * Keeps the main screen's lord panel matched to EpicTales state: name, level, experience text and
 * bar, lord portrait, and the gem bag, shoes bag and seed machine badges. The component stores
 * itself in sInstance and fills the badges on Awake, then fills the lord info in Start. The public
 * refresh methods can be called again when values change. The portrait follows iSelectLordIcon,
 * which ChangeLordIcon commits through the server, or locally when offline. Builds whose type is
 * below STAFF also get a dialogue test popup and button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Locus.NetMessage;

public class MainUserInfo : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it is null until this object wakes.
    /// </summary>
    public static MainUserInfo sInstance;

    public Text mt_UserName;
    public Text mt_Level;
    public Text mt_Exp;
    public Image lordLeaderChar;
    public Image expProgressBar;
    public GameObject seedMachine;
    public Text seedMachineText;
    public GameObject seedMachineNoti;
    public GameObject gemBag;
    public Text gemBagText;
    public GameObject shoesBag;
    public Text shoesBagText;
    public GameObject googleBtn;
    public GameObject googlePopup;
    public DialogueTestPopup dialogueTestPopup;
    public GameObject dialogueTestBtn;

    /// <summary>
    /// The icon chosen for the portrait. It can differ from EpicTales.m_iLordIcon until
    /// ChangeLordIcon commits it.
    /// </summary>
    public int iSelectLordIcon = 0;

    private void Awake() {
        sInstance = this;
        googlePopup.SetActive(false);

        SetGemBag();
        SetShoesBag();
        SetSeedMachine();

        // The test popup is parented under MainMenuBtnManager.sInstance, so that instance must
        // already be set when this runs.
        if (NetworkMgr.GetBuildType() < eBuildType.STAFF)
        {
            if (dialogueTestPopup == null)
            {
                GameObject prefabObject = BundleResources.Load("Prefabs/UI/Popup/DialogueTestPopup") as GameObject;
                GameObject dialogueObject = GameObject.Instantiate(prefabObject);
                dialogueTestPopup = dialogueObject.GetComponent<DialogueTestPopup>();
                dialogueTestPopup.transform.SetParent(MainMenuBtnManager.sInstance.gameObject.transform);
                dialogueTestPopup.transform.localScale = Vector3.one;
                dialogueTestPopup.transform.localPosition = Vector3.zero;
                dialogueTestPopup.gameObject.SetActive(false);
            }
            dialogueTestBtn.gameObject.SetActive(true);
        }
        else
        {
            dialogueTestBtn.gameObject.SetActive(false);
        }

        SetTestLoginBtns();
    }

    void Start() {
        ChangeExpText(false);
        SetUserInfo();
    }

    /// <summary>
    /// The seed badge is polled every frame so it follows the package shop values without an
    /// explicit refresh.
    /// </summary>
    void Update()
    {
        SetSeedNoti();
    }

    private void SetSeedNoti() {
        // The badge shows while a seed pack is running and fewer than 3 have been bought.
        if (EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0 && EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount < 3) {
            seedMachineNoti.SetActive(true);
        }

        else seedMachineNoti.SetActive(false);
    }

    public void SetTestLoginBtns()
    {
        googleBtn.SetActive(LanberexService.GooglePlayServiceAvailable);
    }

    public void SetGemBag() {
        if (EpicTales.s_Instance.m_iGemBagCount > 0) {
            gemBag.SetActive(true);
            gemBagText.text = string.Format(Translation.GetStr(6080), EpicTales.s_Instance.m_iGemBagCount);
        }
        else {
            gemBag.SetActive(false);
        }
    }

    public void SetShoesBag() {
        if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
        {
            shoesBag.SetActive(true);
            shoesBagText.text = string.Format(Translation.GetStr(6080), EpicTales.s_Instance.m_iTrophyShoesBagCount);
        }
        else {
            shoesBag.SetActive(false);
        }
    }

    public void SetSeedMachine() {
        if (EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0) {
            seedMachine.SetActive(true);
            // The shown step counts up as SeedPackDay counts down: day 7 gives 1 and day 1 gives
            // 7.
            int step = 7 - EpicTales.s_Instance.m_PackageShop.SeedPackDay + 1;
            seedMachineText.text = string.Format(Translation.GetStr(6080), step);
        }
        else {
            seedMachine.SetActive(false);
        }
    }

    public void SetUserInfo() {
        // Resets the pending selection to the stored icon, which discards any unsaved choice.
        iSelectLordIcon = EpicTales.s_Instance.m_iLordIcon;

        RefreshUserName();
        RefreshLordLevel();
        RefreshLordExp();
        SetProgressBar();

        if (iSelectLordIcon <= 0) { // 로드아이콘 데이터가 서버로부터 GetLordInfo로 날라오지 않을 경우. 보정.
            iSelectLordIcon = (int)Const.E_LordIcon.Lancer;
        }

        // 초월버전은 이미지 안나오도록 보정
        int iLordIcon = iSelectLordIcon;
        // Numbers above 2000 are reduced by 2000 to their base. A grade under 5 in baseObjDic then
        // picks the hero entry at base+2000; otherwise the base entry is used. For example, 2105
        // becomes 105, and with grade 3 the icon of 2105 is shown. ChangeLordIcon and
        // CoChangeLordIcon repeat this choice, so all three must change together.
        if (iLordIcon > 2000) {
            iLordIcon = iSelectLordIcon - 2000;
        }
        if (EpicTales.s_Instance.baseObjDic[iLordIcon].m_iGrade < 5) { // 초월
            lordLeaderChar.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon + 2000].heroIcon);
        }
        else {
            lordLeaderChar.sprite = 
                EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon].heroIcon);
        }
    }

    // 경험치 바 퍼센트 적용.
    void SetProgressBar() {
        // Dividing by 100f gives a fill from 0 to 1. At max level the percent is 0, so the bar is
        // empty.
        expProgressBar.fillAmount = (float)GetLordExpPercent() / 100f;
    }

    void ChangeExpText(bool bClick) {
        if (bClick) {
            // Shows the raw figures next to the percent, using the same next-level requirement as
            // GetLordExpPercent.
            mt_Exp.text = GetLordExpPercent() + "% (" +
                EpicTales.s_Instance.m_iLordExp + "/" + EpicTales.s_Instance.m_protoDataMgr.levelElementDic[0].level[EpicTales.s_Instance.m_iLordLevel + 1] + ")";
        }
        else {
            RefreshLordExp();
        }
    }

    int GetLordExpPercent() {
        int iPercent;

        // At max level no next-level entry is read and 0 is returned.
        if (EpicTales.s_Instance.m_iLordLevel == Const.c_iMaxLordLevel) { // Max레벨.
            return 0;
        }

        // The divisor is the table entry at level+1, so the result is the share of that
        // requirement already held.
        float percent = (float)EpicTales.s_Instance.m_iLordExp /
                            (float)EpicTales.s_Instance.m_protoDataMgr.levelElementDic[0].level[EpicTales.s_Instance.m_iLordLevel + 1];
        // For example, 4 exp of 1000 rounds to 0 and is raised to 1. 996 of 1000 rounds to 100 and
        // is lowered to 99, so only exp at or above the requirement shows 100 or more.
        iPercent = Mathf.RoundToInt(percent * 100f);

        if (iPercent == 0 && EpicTales.s_Instance.m_iLordExp > 0) { // 0%지만 경험치가 있는 경우. 1%로 처리.
            iPercent = 1;
        }
        else if (iPercent == 100 && percent < 1) {  // 경험치 바는 99%까지 표시해서 1칸 남겨둔다. 100%의 경우는 Lv을 올려야하는 것인데 경험치가 모자를 경우.
            iPercent = 99;
        }

        return iPercent;
    }

    public void RefreshUserName() {
        mt_UserName.text = EpicTales.s_Instance.m_playerName;
    }

    public void RefreshLordLevel() {
        if (EpicTales.s_Instance.m_iLordLevel == Const.c_iMaxLordLevel)
        {
            // At max level the exp label is forced to 0%, which matches GetLordExpPercent.
            mt_Exp.text = "0%"; // Max 레벨.
        }
        mt_Level.text = EpicTales.s_Instance.m_iLordLevel.ToString();
    }

    public void RefreshLordExp() {
        mt_Exp.text = GetLordExpPercent() + "%";
        SetProgressBar();
    }

    public void ClickUserInfo() {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UserInfoPopup);
        UIManager.s_Instance.m_UserInfoPopup.SettingPopup();
    }

    public void ChangeLordIcon() {
        // When the selection is unchanged, the popup just closes and no request is sent.
        if (EpicTales.s_Instance.m_iLordIcon == iSelectLordIcon) {
            UIManager.s_Instance.HidePopup(POPUPNAME_E.UserInfoPopup);
            return;
        }

        if (NetworkMgr.IsConnected()) {
            StartCoroutine(CoChangeLordIcon());
        } else {
            // Offline, the choice is applied locally without contacting the server.
            EpicTales.s_Instance.m_iLordIcon = iSelectLordIcon;

            // 초월버전은 이미지 안나오도록 보정
            int iLordIcon = EpicTales.s_Instance.m_iLordIcon;
            if (iLordIcon > 2000) {
                iLordIcon = EpicTales.s_Instance.m_iLordIcon - 2000;
            }
            if (EpicTales.s_Instance.baseObjDic[iLordIcon].m_iGrade < 5) { // 초월
                lordLeaderChar.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon + 2000].heroIcon);
            }
            else {
                lordLeaderChar.sprite = 
                    EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon].heroIcon);
            }

            UIManager.s_Instance.HidePopup(POPUPNAME_E.UserInfoPopup);
        }
    }

    IEnumerator CoChangeLordIcon() {
        // On success, both the stored and the pending icon take the value the server returns, not
        // the one that was sent.
        Response<int> response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendLordIconVNum", iSelectLordIcon);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded) {
            EpicTales.s_Instance.m_iLordIcon = response.Result;
            iSelectLordIcon = response.Result;

            // 초월버전은 이미지 안나오도록 보정
            int iLordIcon = EpicTales.s_Instance.m_iLordIcon;
            if (iLordIcon > 2000) {
                iLordIcon = EpicTales.s_Instance.m_iLordIcon - 2000;
            }
            if (EpicTales.s_Instance.baseObjDic[iLordIcon].m_iGrade < 5) { // 초월
                lordLeaderChar.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon + 2000].heroIcon);
            }
            else {
                lordLeaderChar.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[iLordIcon].heroIcon);
            }

            UIManager.s_Instance.HidePopup(POPUPNAME_E.UserInfoPopup);
            DBG.Log("sendLordIconVNum Success!");
        } else if (response.ReturnCode == 14) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(392));
        } else {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    public void ShowGooglePopup()
    {
        googlePopup.SetActive(!googlePopup.activeSelf);
    }

    public void ShowLeaderBoard()
    {
        if (LanberexService.GooglePlayServiceAvailable)
        {
            // This runs only when Google Play services are available, and the given callback calls
            // RootSingleTone.Restart.
            LanberexService.Google_ShowLeaderboardUI(() =>
            {
                RootSingleTone.s_Instance.Restart();
            });
        }
    }

    public void ShowAchievement()
    {
        if (LanberexService.GooglePlayServiceAvailable)
        {
            LanberexService.Google_ShowAchievementUI(() =>
            {
                RootSingleTone.s_Instance.Restart();
            });
        }
    }

    public void ClickDialogueBtn()
    {
        if (dialogueTestPopup != null)
        {
            dialogueTestPopup.gameObject.SetActive(true);
            dialogueTestPopup.SettingPopup();
        }
    }

    public void ClickPackageNotiBtn() {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
        // The shop type is set before SettingMenu so that SettingMenu runs with the Package type.
        UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Package;
        UIManager.s_Instance.m_ShopMenu.SettingMenu();
    }
}
