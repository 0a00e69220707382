/*
 * Drives the arena lobby screen: the player's defence party and its summed battle power, the
 * challenge counter with its refill and reset timers, the player's rank, and up to three opponent
 * cells. Show first redraws local data. Online, it then asks ArenaMgr for the rank, and that
 * callback requests opponents; offline, it fills the cells with random placeholder partners.
 * Opponent lists arrive in RefreshArenaParterInfo, which rebuilds the shared m_ArenaPartner list
 * and starts a one-second cooldown that Update uses to grey out the refresh button. Update also
 * re-evaluates the challenge timers every frame.
 */
using UnityEngine;
using Locus.NetMessage;
using UnityEngine.UI;
using System.Collections.Generic;

public class ArenaMenu : UIMenu
{

    #region members
    /// <summary>
    /// Placeholder opponents, used only while offline; ShowDummyUI builds them once and
    /// GoRefreshMathcing rerolls them in place.
    /// </summary>
    private ArenaPartnerInfo[] partners;
    /// <summary>
    /// Created by the first ShowTooltip call and reused on every later call.
    /// </summary>
    private SubInfoTooltip toolTip;
    /// <summary>
    /// Opponent cell slots, filled by index; RefreshArenaParterInfo fills at most three and clones
    /// a cell for any empty slot it needs.
    /// </summary>
    public ArenaPartnerCell[] battlePartnerStore = new ArenaPartnerCell[3];

    public LocalizedText myRankText;
    public LocalizedText arenaChallenge;
    public LocalizedText coinText;
    public AutoMakeSpriteNumber entryPartyPower;
    /// <summary>
    /// Icon slots for the defence party; Refresh packs the non-zero hero ids into these from index
    /// 0, so there must be at least as many slots as non-zero ids.
    /// </summary>
    public ArenaEntryCell[] entryParty;

    public ButtonSound refreshPartnerButton;
    public LocalizedText refreshParterButtonText;
    public GameObject resetBtnObj;
    public Text resetTimeText;
    public Text refillTimeText;

    private GameObject _exam;
    /// <summary>
    /// Opponent cell prefab, loaded from the bundle on first use and cached for every later clone.
    /// </summary>
    private GameObject exam
    {
        get
        {
            if (_exam == null)
            {
                _exam = BundleResources.Load<GameObject>("Prefabs/UI/Cell/ArenaPartenerCell");
            }
            return _exam;
        }
    }

    private Transform _partnerLayoutTransform;
    /// <summary>
    /// The 'partners' child that parents the opponent cells; it is looked up once and cached.
    /// </summary>
    private Transform partnerLayoutTransform
    {
        get
        {
            if (_partnerLayoutTransform == null)
            {
                _partnerLayoutTransform = transform.FindChild("partners");
            }
            return _partnerLayoutTransform;
        }
    }
    /// <summary>
    /// Index of the opponent cell whose details were last fetched successfully; ArenaPartnerCell
    /// writes its myIdx here before opening the unit select popup. Stays -1 until then.
    /// </summary>
    [HideInInspector]
    public int clickPartnerIdx = -1;
    /// <summary>
    /// Positive while the refresh button is locked. RefreshArenaParterInfo sets it to 1000 only to
    /// make it positive; Update then replaces it with the seconds left of a one-second window.
    /// </summary>
    private float partnerRefreshCoolTime = 0.0f;
    private float lastRefreshPartnerTime = 0.0f;
    #endregion

    #region override
    public override void ShowTooltip()
    {
        if (toolTip == null)
        {
            var prefab = EpicTales.s_Instance.ItemInfo;
            var go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            toolTip = go.GetComponent<SubInfoTooltip>();
            toolTip.transform.SetParent(transform);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after parenting.
            toolTip.transform.localScale = Vector3.one;
        }

        toolTip.InitTooltip();
    }

    public override void Show()
    {
        // Local data is drawn before any network reply, so the party, coin and timer fields fill
        // at once.
        Refresh();
        if (NetworkMgr.IsConnected())
        {
            RefreshArenaInfos();
        }
        else
        {
            ShowDummyUI();
        }

        // During tutorial step 42 a new set of opponents is requested, and the tutorial end
        // routine runs on the EpicTales instance rather than on this menu.
        if(EpicTales.IsTutorial(42))
        {
            GoRefreshMathcing();
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(42));
        }
    }
    #endregion

    #region initial
    /// <summary>
    /// Callback for getMyArenaRankOPR. Any difference from the stored rank (the Abs test only
    /// checks for inequality) updates m_MyArena.Rank, shows notice 2039 and requests new opponents.
    /// In every case ShowOnArenaUI then draws the rank and requests opponents. retCode and isLock
    /// are not read.
    /// </summary>
    private void RefreshMyRank(sbyte retCode,bool isLock, int rank)
    {
        if (Mathf.Abs(rank - EpicTales.s_Instance.m_MyArena.Rank) > 0)
        {
            EpicTales.s_Instance.m_MyArena.Rank = rank;
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2039));
            GoRefreshMathcing();
        }
        ShowOnArenaUI();
       
    }

    /// <summary>
    /// A rank of 0 shows string 4185; any other rank is formatted into string 4186 from
    /// m_MyArenaRank.
    /// </summary>
    void ShowOnArenaUI()
    {
        partnerLayoutTransform.gameObject.SetActive(true);
        StartCoroutine(ArenaMgr.s_Instance.getArenaTargetOPR(1, true, RefreshArenaParterInfo));
        if (EpicTales.s_Instance.m_MyArenaRank == 0)
            myRankText.text = Translation.GetStr(4185);
        else
            myRankText.text = string.Format(Translation.GetStr(4186), EpicTales.s_Instance.m_MyArenaRank);
    }

    /// <summary>
    /// The three placeholder partners are built only when none exist yet, so reopening the menu
    /// offline keeps the same opponents until GoRefreshMathcing rerolls them.
    /// </summary>
    void ShowDummyUI()
    {
        if (partners == null)
        {
            partners = new ArenaPartnerInfo[3];

            for (int i = 0; i < partners.Length; ++i)
            {
                partners[i] = new ArenaPartnerInfo();
            }

            for (int i = 0; i < partners.Length; ++i)
            {
                // The integer Random.Range excludes its upper bound. Each hero index is 1 to 19,
                // power is 1000 to 9999, rank is 1 to 999 and the name suffix is 1 to 99.
                partners[i].herosIdx[0] = Random.Range(1, 20);
                partners[i].herosIdx[1] = Random.Range(1, 20);
                partners[i].herosIdx[2] = Random.Range(1, 20);
                partners[i].herosIdx[3] = Random.Range(1, 20);
                partners[i].herosIdx[4] = Random.Range(1, 20);
                partners[i].herosIdx[5] = Random.Range(1, 20);
            }

            DBG.Log("refresh all matching partner");
            for (int i = 0; i < partners.Length; ++i)
            {
                // The first random hero doubles as the portrait, which ArenaPartnerCell looks up
                // in heroElementDic.
                partners[i].portraitIdx = partners[i].herosIdx[0];
                partners[i].battlePower = Random.Range(1000, 10000);
                partners[i].ranking = Random.Range(1, 1000);
                partners[i].partnerName = Translation.GetStr(452) + " " + Random.Range(1, 100).ToString();
            }

            // Cells not created yet are skipped; each placeholder goes to the cell with the same
            // index.
            for (int i = 0; i < battlePartnerStore.Length; ++i)
            {
                if (battlePartnerStore[i] != null)
                    battlePartnerStore[i].LayoutCellInfo(partners[i]);
            }
        }
    }

    /// <summary>
    /// Writes the count against Const.c_iMaxArenaChallengeCount; SetResetTimeAndBtn writes the same
    /// text every frame while charges remain.
    /// </summary>
    public void RefreshChallCnt()
    {
        arenaChallenge.text = string.Format("{0} / {1}", EpicTales.s_Instance.m_ArenaChallengeCount, Const.c_iMaxArenaChallengeCount);
    }

    public void Refresh()
    {
        // Both branches clear every slot first, so icons from an earlier, larger party do not
        // remain.
        if (EpicTales.s_Instance.m_ArenaDefenceCharVnum.Length == 0)
        {
            AllVoid();
        }
        else
        {
            AllVoid();
            int power = 0;
            int idx = 0;
            // Zero entries are empty party slots and are skipped without advancing idx. Example:
            // ids {0, 12, 0, 7} put 12 in slot 0 and 7 in slot 1, and power is the sum of both
            // heroes' GetBattlePower.
            for (int i = 0; i < EpicTales.s_Instance.m_ArenaDefenceCharVnum.Length; i++)
            {
                if (EpicTales.s_Instance.m_ArenaDefenceCharVnum[i] == 0)
                {
                    continue;
                }
                entryParty[idx++].SetHeroIcon(EpicTales.s_Instance.m_ArenaDefenceCharVnum[i]);
                power += EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_ArenaDefenceCharVnum[i]].GetBattlePower();
            }

            entryPartyPower.SetSpriteNumber(power, false);
        }
        // Shows the balance under key 2. CoinExchangeMenu reads that key for button 1, the tab
        // ShowVictoryCoinShop opens.
        coinText.text = EpicTales.s_Instance.coinExchangeDic[2].ExchangeCoin.ToString();
        SetResetTimeAndBtn();
    }

    void Update()
    {
        SetResetTimeAndBtn();

        // Example: after a refresh at realtime 10.0, this gives 0.6 at 10.4 and the button stays
        // grey. At 11.0 or later it gives 0 or less, and the button is enabled from the next
        // frame. Once the value is non-positive it is not recomputed until the next successful
        // refresh.
        if (partnerRefreshCoolTime > 0.0f)
        {
            partnerRefreshCoolTime = 1.0f - (TimeManager.realtimeSinceStartup - lastRefreshPartnerTime);
            refreshPartnerButton.interactable = false;
            refreshParterButtonText.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            refreshPartnerButton.interactable = true;
            refreshParterButtonText.color = Color.white;
        }
    }

    /// <summary>
    /// Runs on every Update. While charges remain, it shows count / max and hides the reset button
    /// and the refill timer. With no charges, it shows 1 / 1 if the refill time has passed.
    /// Otherwise it shows 0 / 1, the refill countdown, the reset button and, while the daily reset
    /// time is still ahead, that countdown.
    /// </summary>
    void SetResetTimeAndBtn()
    {
        if (EpicTales.s_Instance.m_ArenaChallengeCount > 0)
        {
            resetBtnObj.SetActive(false);
            refillTimeText.gameObject.SetActive(false);
            arenaChallenge.text = string.Format("{0} / {1}", EpicTales.s_Instance.m_ArenaChallengeCount, Const.c_iMaxArenaChallengeCount);
            return;
        }

        // Seconds left until the extra challenge refills. Example: m_ArenaExtraTime 130.5 at
        // realtime 100 leaves 30.5, shown as 30 after truncation.
        float remainNextChargeSec = EpicTales.s_Instance.m_ArenaExtraTime - TimeManager.realtimeSinceStartup;
        if (remainNextChargeSec <= 0.0f)
        {
            resetBtnObj.SetActive(false);
            refillTimeText.gameObject.SetActive(false);
            arenaChallenge.text = "1 / 1";
        }
        else
        {
            refillTimeText.gameObject.SetActive(true);
            refillTimeText.text = EpicTales.s_Instance.RemainTimeToString3((int)remainNextChargeSec);
            arenaChallenge.text = "0 / 1";
            resetBtnObj.SetActive(true);
            float fresetTime = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
            // Once the daily reset time has passed, resetTimeText keeps whatever it last showed.
            if (fresetTime <= 0.0f)
                return;

            resetTimeText.text = EpicTales.s_Instance.RemainTimeToString3((int)fresetTime);
        }
    }

    /// <summary>
    /// Callback for getArenaTargetOPR. A non-zero retCode goes to ArenaErrorCheck and leaves the
    /// cooldown, the shared list and the cells untouched. On success the refresh cooldown starts,
    /// and m_ArenaPartner is rebuilt from the opponents that get a cell, in slot order.
    /// </summary>
    public void RefreshArenaParterInfo(sbyte retCode,List<ArenaSystem.Arena> newPartners)
    {
        DBG.Log("RefreshArenaParterInfo");
        if (0 != retCode)
        {
            EpicTales.s_Instance.ArenaErrorCheck(retCode);
            return;
        }
        lastRefreshPartnerTime = TimeManager.realtimeSinceStartup;
        partnerRefreshCoolTime = 1000.0f;
        EpicTales.s_Instance.m_ArenaPartner.Clear();

        string ids = string.Empty;
        if (newPartners.Count != 0 && battlePartnerStore.Length == 0)
        {

            partnerLayoutTransform.gameObject.SetActive(true);
            transform.FindChild("battlePartenerCell_top").gameObject.SetActive(false);
            for (int i = 0; i < newPartners.Count; i++)
            {
                EpicTales.s_Instance.m_ArenaPartner.Add(newPartners[i]);
                GameObject clone = Instantiate(exam) as GameObject;
                clone.transform.SetParent(partnerLayoutTransform);
                battlePartnerStore[i] = clone.GetComponent<ArenaPartnerCell>();
                battlePartnerStore[i].LayoutCellInfo(newPartners[i]);
                ids += newPartners[i].Id;
                if (i < newPartners.Count)
                {
                    ids += ",";
                }
            }
        }
        else if (newPartners.Count != 0)
        {
            partnerLayoutTransform.gameObject.SetActive(true);
            transform.FindChild("battlePartenerCell_top").gameObject.SetActive(false);
            // Slot i shows opponent i and slots past the list end are hidden. A missing cell is
            // cloned from the prefab with its scale reset to one.
            for (int i = 0; i < 3; i++)
            {
                if (newPartners.Count <= i)
                {
                    if (battlePartnerStore[i] != null)
                        battlePartnerStore[i].gameObject.SetActive(false);
                }
                else
                {
                    EpicTales.s_Instance.m_ArenaPartner.Add(newPartners[i]);
                    DBG.Log("new Partners ID: " + newPartners[i].Id);
                    if (battlePartnerStore[i] == null)
                    {
                        GameObject clone = Instantiate(exam) as GameObject;
                        clone.transform.SetParent(partnerLayoutTransform);
                        clone.transform.localScale = Vector3.one;
                        battlePartnerStore[i] = clone.GetComponent<ArenaPartnerCell>();
                    }

                    battlePartnerStore[i].LayoutCellInfo(newPartners[i]);
                    battlePartnerStore[i].gameObject.SetActive(true);
                    ids += newPartners[i].Id;
                    if (i < newPartners.Count)
                    {
                        ids += ",";
                    }
                }
            }
        }
        else if (newPartners.Count == 0)
        {
            // With no opponents, the layout is hidden and the battlePartenerCell_top object is
            // shown in its place.
            partnerLayoutTransform.gameObject.SetActive(false);
            transform.FindChild("battlePartenerCell_top").gameObject.SetActive(true);
        }
        DBG.Log("New Partner : " + newPartners.Count);
    }

    #endregion

    #region ui event


    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.ArenaMenu);
    }

    /// <summary>
    /// The help panel is closed before the base hide, so it is not already open when the menu is
    /// shown again.
    /// </summary>
    public override void Hide()
    {
        ShowHelpHeroArena(false);
        base.Hide();
    }

    /// <summary>
    /// Button 1 maps to coinExchangeDic key 2, the balance that Refresh shows on this menu.
    /// </summary>
    public void ShowVictoryCoinShop()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
        UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList(1);
    }

    public void ShowHistory()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ArenaLogListPopup, false);
    }

    public void ShowBattleRanking()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.RankingListPopup, false);
    }

    public GameObject helpPopup;
    public void ShowHelpHeroArena(bool isActive)
    {
        helpPopup.SetActive(isActive);
    }

    /// <summary>
    /// Ignored while the cooldown started by the last successful refresh is still running.
    /// </summary>
    public void RefreshBattleMatching()
    {
        if (partnerRefreshCoolTime <= 0.0f)
        {
            GoRefreshMathcing();
        }
    }

    /// <summary>
    /// Its callback, RefreshMyRank, redraws the rank and requests opponents, so this reloads the
    /// whole arena view.
    /// </summary>
    public void RefreshArenaInfos()
    {
        //refresh value
        StartCoroutine(ArenaMgr.s_Instance.getMyArenaRankOPR(1, RefreshMyRank));
    }

    /// <summary>
    /// Online, new opponents come through RefreshArenaParterInfo. Offline, the placeholder partners
    /// are rerolled, after ShowDummyUI builds them if the menu was opened online.
    /// </summary>
    public void GoRefreshMathcing()
    {
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(ArenaMgr.s_Instance.getArenaTargetOPR(1, true, RefreshArenaParterInfo));
        }
        else
        {
            if (partners == null)
            {
                ShowDummyUI();
            }
            DBG.Log("refresh all matching partner");
            for (int i = 0; i < partners.Length; ++i)
            {
                partners[i].herosIdx[0] = Random.Range(1, 20);
                partners[i].herosIdx[1] = Random.Range(1, 20);
                partners[i].herosIdx[2] = Random.Range(1, 20);
                partners[i].herosIdx[3] = Random.Range(1, 20);
                partners[i].herosIdx[4] = Random.Range(1, 20);
                partners[i].herosIdx[5] = Random.Range(1, 20);
                partners[i].portraitIdx = partners[i].herosIdx[0];
                partners[i].battlePower = Random.Range(1000, 10000);
                partners[i].ranking = Random.Range(1, 1000);
                partners[i].partnerName = Translation.GetStr(452) + " " + Random.Range(1, 100).ToString();
            }
        }
        // Runs after either branch: any existing placeholder partners are laid into the cells by
        // index right away, while server opponents arrive later through RefreshArenaParterInfo.
        if (partners != null && partners.Length > 0)
        {
            for (int i = 0; i < battlePartnerStore.Length; ++i)
            {
                if (battlePartnerStore[i] != null)
                    battlePartnerStore[i].LayoutCellInfo(partners[i]);
            }
        }
    }

    /// <summary>
    /// Passes -1 to every slot; Refresh calls this before drawing so that unused slots are reset.
    /// </summary>
    private void AllVoid()
    {
        for (int i = 0; i < entryParty.Length; ++i)
        {
            entryParty[i].SetHeroIcon(-1);
        }
    }
    #endregion

    /// <summary>
    /// Builds the grade-sorted hero list on first use, then opens the unit select popup with stage
    /// type None.
    /// </summary>
    public void ClickHeroSelectList()
    {
        if (EpicTales.s_Instance.mlst_BaseObj.Count == 0)
        {
            EpicTales.s_Instance.setGradeSortBaseObjList();
        }
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
        EpicTales.s_Instance.stageInfo.stageType = eStageType.None;
        UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
    }

    /// <summary>
    /// Opens the reset popup in its Arena mode.
    /// </summary>
    public void ClickResetBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ArenaResetPopup, false);
        UIManager.s_Instance.m_ArenaResetPopup.SettingPopup(ArenaResetPopupKind_E.Arena);
    }
}
