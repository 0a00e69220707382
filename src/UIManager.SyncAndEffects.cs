/*
 * Handles server sync callbacks, a per-frame lord level-up popup check and short-lived UI effects
 * for UIManager. The sync delegates log the result and raise flags on the global s_Instance that
 * light notify icons; here those flags are only ever set to true. Update treats m_bLordLevelUp and
 * m_eSystemOpen as one-shot requests: it shows the popup once and clears both. Effect prefabs are
 * loaded on first use and cached in fields. Spawned copies are placed through EffNewRePosition,
 * and CreateShowEff destroys them after a delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public partial class UIManager : MonoBehaviour 
{
    /// <summary>
    /// Returns a banner for the first growth pack the lord can still buy, or null. Pack 1 needs it
    /// unbought, lord level 50 or less and no BannerGrowth1thPack key. Pack 2 needs it unbought,
    /// level 51 to 80 and no BannerGrowth2thPack key. For example, level 60 with pack 2 unbought
    /// gives product "5", while level 81 gives null.
    /// </summary>
    public ProtoADSList OpenGrowthBannerPopup()
    {
        if (EpicTales.s_Instance.m_PackageShop.Growth1thPackBuy == false && EpicTales.s_Instance.m_iLordLevel <= 50 && PlayerPrefsMgr.HasKey("BannerGrowth1thPack") == false)
        {
            ProtoADSList info = new ProtoADSList();
            info.ADSNo = 0; 
            info.ADSUrl = "Growth1thPack";

            info.paramList = new ParamData();
            info.paramList.special = true; 
            info.paramList.product = "4";

            return info;
        }
        else if (EpicTales.s_Instance.m_PackageShop.Growth2thPackBuy == false && EpicTales.s_Instance.m_iLordLevel > 50 && EpicTales.s_Instance.m_iLordLevel <= 80 && PlayerPrefsMgr.HasKey("BannerGrowth2thPack") == false)
        {
            ProtoADSList info = new ProtoADSList();
            info.ADSNo = 0;
            info.ADSUrl = "Growth2thPack";

            info.paramList = new ParamData();
            info.paramList.special = true;
            info.paramList.product = "5";

            return info;
        }

        return null;
    }

    public void getSyncInfoOPRDelegate(sbyte returnCode, eSyncFlagGlobal myFriendSync, eSyncFlagGlobal reqFriendSync, eSyncFlagGlobal friendGiftSync)
    {
        // A failing returnCode is only logged; the sync flags below are still applied.
        if (returnCode == 0)
        {
            DBG.Log("[getSyncInfoOPR] Success ");
        }
        else
        {
            DBG.Log("[getSyncInfoOPR] response FAIL. returnCode : " + returnCode.ToString());
        }

        DBG.Log("[getSyncInfoOPR] myFriendSync : " + myFriendSync.ToString());
        DBG.Log("[getSyncInfoOPR] reqFriendSync : " + reqFriendSync.ToString());
        DBG.Log("[getSyncInfoOPR] friendGiftSync : " + friendGiftSync.ToString());

        // Flags are raised, never cleared here. An icon lit by an earlier sync stays lit when
        // later values are not Added, because the check below reads the accumulated flags.
        if (myFriendSync == eSyncFlagGlobal.Added)
        {
            EpicTales.s_Instance.bMyFriend = true;
        }
        if (reqFriendSync == eSyncFlagGlobal.Added)
        {
            EpicTales.s_Instance.bReqFriend = true;
        }
        if (friendGiftSync == eSyncFlagGlobal.Added)
        {
            EpicTales.s_Instance.bFriendGift = true;
        }

        if (EpicTales.s_Instance.bFriendGift || EpicTales.s_Instance.bReqFriend || EpicTales.s_Instance.bMyFriend)
        {
            MainMenuLowBtnManager.sInstance.mg_CooperativeNotifyIcon.SetActive(true);
        }
    }

    public void getSyncInfoPostOPRDelegate(sbyte returnCode, eSyncFlagGlobal postSync, int postCnt)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getSyncInfoPostOPR] Success ");
        }
        else
        {
            EpicTales.s_Instance.PostErrorCheck(returnCode);
            DBG.Log("[getSyncInfoPostOPR] response FAIL. returnCode : " + ((PostSystem.PostErrorCode)returnCode).ToString());
        }

        DBG.Log("[getSyncInfoPostOPR] postSync : " + postSync.ToString() + " postCnt : " + postCnt);

        // A postCnt of zero or less leaves bPost and the mail icon as they were; neither is
        // cleared here.
        if (postCnt > 0)
        {
            EpicTales.s_Instance.bPost = true;

            // GoodsCanvas may not exist yet; bPost still records the pending mail so it can be
            // shown later.
            if (GoodsCanvas.s_Instance != null)
            {
                GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(true);
            }
        }

    }
    
    /// <summary>
    /// Runs every frame. Because both flags are reset at the end, the popup is shown once each time
    /// either flag is raised.
    /// </summary>
    void Update()
    {
        if (EpicTales.s_Instance.m_bLordLevelUp || EpicTales.s_Instance.m_eSystemOpen != eSystemOpenType.None)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.LordLevelUpPopup, false);
            // The combined case must be tested before the single ones; otherwise a level-up that
            // also opens a feature would show only the level-up.
            if (EpicTales.s_Instance.m_bLordLevelUp && EpicTales.s_Instance.m_eSystemOpen != eSystemOpenType.None)
            {
                UIManager.s_Instance.m_LordLevelUpPopup.SettingPopup(LordLevelUpKind_E.All, EpicTales.s_Instance.m_eSystemOpen);
            }
            else if (EpicTales.s_Instance.m_bLordLevelUp)
            {
                UIManager.s_Instance.m_LordLevelUpPopup.SettingPopup(LordLevelUpKind_E.LevelUp, eSystemOpenType.None);
            }
            else if (EpicTales.s_Instance.m_eSystemOpen != eSystemOpenType.None)
            {
                UIManager.s_Instance.m_LordLevelUpPopup.SettingPopup(LordLevelUpKind_E.Func, EpicTales.s_Instance.m_eSystemOpen);
            }
            // Clearing happens after SettingPopup has read m_eSystemOpen, so the popup still
            // receives the unlocked feature.
            EpicTales.s_Instance.m_bLordLevelUp = false;
            EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.None;
        }
    }
    void AllHeroBaseObjSetting()
    {
    }

    public EquipComposeEff getEquipComposeEff()
    {
        // Created once from mg_EquipComposeEffPrefab at the origin; later calls reuse the same
        // component.
        if (m_EquipComposeEff == null)
        {
            GameObject EquipComposeEffObj = (GameObject)Instantiate(mg_EquipComposeEffPrefab, Vector3.zero, Quaternion.identity);
            m_EquipComposeEff = EquipComposeEffObj.GetComponent<EquipComposeEff>();
        }
        return m_EquipComposeEff;
    }

    public void ShowComposeAndEquipReinforceEff()
    {
        // Instantiated once at mv3_UICreatePos. Later calls only reactivate the same object, and
        // the Hide method only deactivates it.
        if (mg_ComposeAndEquipReinforceEff == null)
        {
            GameObject ComposeAndEquipReinforceEffObj = (GameObject)Instantiate(mg_ComposeAndEquipReinforceEffPrefab, mv3_UICreatePos, Quaternion.identity);
            mg_ComposeAndEquipReinforceEff = ComposeAndEquipReinforceEffObj;
        }
        mg_ComposeAndEquipReinforceEff.SetActive(true);
    }

    public void HideComposeAndEquipReinforceEff()
    {
        if (mg_ComposeAndEquipReinforceEff != null)
        {
            mg_ComposeAndEquipReinforceEff.SetActive(false);
        }
    }
    

    public void ShowLevelUp01Eff(Vector3 Position)
    {
        // The prefab is loaded once from BundleResources and kept. If the load gives no
        // GameObject, the field stays null and the load is tried again on the next call.
        if (LevelUp01EffPrefab == null)
            LevelUp01EffPrefab = BundleResources.Load("Prefabs/UI/UIEff/Fx_LevelUp_01") as GameObject;

        CreateShowEff(LevelUp01EffPrefab, EffNewRePosition(Position));
    }

    public void ShowLevelUp02Eff(Vector3 Position)
    {
        if (LevelUp02EffPrefab == null)
            LevelUp02EffPrefab = BundleResources.Load("Prefabs/UI/UIEff/Fx_LevelUp_02") as GameObject;

        CreateShowEff(LevelUp02EffPrefab, EffNewRePosition(Position));
    }

    public GameObject ShowMineClickEff(Vector3 Position)
    {
        if (mg_EffPrefab == null)
            mg_EffPrefab = BundleResources.Load("Prefabs/UI/UIEff/Fx_Mine_Push_B_01") as GameObject;

        // The click effect lives 1 second instead of the default 2.
        return CreateShowEff(mg_EffPrefab , EffNewRePosition(Position), 1);
    }

    public GameObject ShowMineGetItemEff(Vector3 Position)
    {
        if (mg_ItemGetEffPrefab == null)
            mg_ItemGetEffPrefab = BundleResources.Load("Prefabs/UI/UIEff/MineItemGetEff") as GameObject;

        return CreateShowEff(mg_ItemGetEffPrefab, EffNewRePosition(Position));
    }

    public GameObject ShowMineGetHeroEff(Vector3 Position)
    {
        if (mg_HeroGetEffPrefab == null)
            mg_HeroGetEffPrefab = BundleResources.Load("Prefabs/UI/UIEff/MineHeroGetEff") as GameObject;

        return CreateShowEff(mg_HeroGetEffPrefab, EffNewRePosition(Position));
    }

    /// <summary>
    /// Spawns the effect at the origin, moves it to Pos, and schedules destruction after DelTime
    /// seconds (2 by default). The returned object is usable only until then.
    /// </summary>
    GameObject CreateShowEff(GameObject Prefab, Vector3 Pos, float DelTime = 2)
    {
        GameObject EffObj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);
        EffObj.transform.position = Pos;
        DestroyObject(EffObj, DelTime);

        return EffObj;
    }

    /// <summary>
    /// Scales a position by m_UIPopupEff's current orthographicSize over its
    /// OrthoRatioScaler.originalSize. Size 10 with an original size of 5 gives a factor of 2, so
    /// (1, 2, 0) becomes (2, 4, 0). m_UIPopupEff must carry an OrthoRatioScaler.
    /// </summary>
    public Vector3 EffNewRePosition(Vector3 Pos)
    {
        var ratio = m_UIPopupEff.GetComponent<OrthoRatioScaler>().originalSize;
        var scaledRatio = m_UIPopupEff.orthographicSize / ratio;

        return new Vector3(Pos.x * scaledRatio, Pos.y * scaledRatio, Pos.z * scaledRatio);
    }
}
