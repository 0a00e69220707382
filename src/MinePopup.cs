/*
 * Runs the daily mine: the player taps rocks, and the third consecutive tap on the same rock asks
 * the server to open it. The returned mine state then rebuilds the whole popup. SettingPopup must
 * run first, because it creates the shared MineSubPopupCanvas that HidePopup, Update and the
 * coroutines all use for the background, timer and reset button. Update refreshes two countdowns
 * each frame, one to the daily reset and one to the next allowed open. Three flags, mb_Open,
 * mb_SendResetMine and mb_SendTestReset, each hold back repeat requests of their kind while one is
 * in flight.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class MinePopup : UIPopup
{
    public GameObject mg_TestResetBtn;

    public GameObject mg_SubPopupCanvasPrefab;
    MineSubPopupCanvas m_MineSubPopupCanvas;

    public Image mi_HeroIcon;
    public Image mi_HeroFrame;
    public Image mi_HeroClass;
    public Image mi_HeroRace;
    public Text mt_HeroGrade;
    public GameObject mg_Seed;
    public Text mt_InitTime;

    public Text mt_Count;
    public Image mi_GetHero;
    public Image[] mi_ClickCountImage;

    public RockCell[] m_RockCells;

    /// <summary>
    /// Taps on the current rock so far; it goes back to 0 when another rock is tapped and on each
    /// SettingPopup.
    /// </summary>
    int mi_ClickCount;
    /// <summary>
    /// The rock last tapped, or -1 after a reset; it is also the slot sent to the server when
    /// opening or resetting.
    /// </summary>
    int mi_ClickIndex = -1;
    /// <summary>
    /// Opens still left today, computed as c_iMineOpenCount minus opens used; ClickRock refuses
    /// taps when it reaches 0.
    /// </summary>
    int mi_OpenCount;
    /// <summary>
    /// Remaining mine uses, shown in mt_Count against c_iUseMineMaxCount.
    /// </summary>
    int mi_UseOpenCount;

    int mi_Vnum;
    int mi_Count;

    ProductionMineElement m_ProductionMineElement;
    ProductionMine m_ProductionMine;
    bool mb_TimeDoOpen;
    bool mb_SendResetMine;
    bool mb_SendTestReset;

    [HideInInspector]
    public bool mb_Open;

    /// <summary>
    /// Live tap and reward effects; while either object still exists, the popup cannot be closed.
    /// </summary>
    GameObject mg_ClickEff;
    GameObject mg_GetEff;

    public void HidePopup()
    {
        // Closing waits for any pending open and any live effect. When the summary popup is
        // showing, the first call only closes that.
        if (mb_Open)
            return;

        if (mg_ClickEff != null || mg_GetEff != null)
            return;

        if (m_MineSubPopupCanvas.m_MineAllOpenPopup != null && m_MineSubPopupCanvas.m_MineAllOpenPopup.gameObject.activeSelf)
        {            
            m_MineSubPopupCanvas.m_MineAllOpenPopup.gameObject.SetActive(false);
            return;
        }

        m_MineSubPopupCanvas.mg_AllOpenBg.SetActive(false);
        UIManager.s_Instance.HidePopup(POPUPNAME_E.MinePopup);
    }

    void InitProduceTimeCheck()
    {
        // Seconds left until the daily reset, measured against realtimeSinceStartup.
        float Time = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
        // Once the reset time has passed, the all-open background covers the rocks, and the reset
        // button appears unless both daily counters are at their maximum.
        if (Time <= 0)
        {
            mt_InitTime.text = EpicTales.s_Instance.RemainTimeToString3(0);
            m_MineSubPopupCanvas.mg_AllOpenBg.SetActive(true);
            if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount == Const.c_iUseMineMaxCount && EpicTales.s_Instance.m_ProductionMine.mi_OpenCount == Const.c_iMineOpenCount)
                m_MineSubPopupCanvas.mg_ResetBtn.SetActive(false);
            else
                m_MineSubPopupCanvas.mg_ResetBtn.SetActive(true);

            m_MineSubPopupCanvas.mg_Time.SetActive(false);
        }
        else
        {
            mt_InitTime.text = EpicTales.s_Instance.RemainTimeToString3((int)Time);
        }
    }

    void DelayProduceTimeCheck()
    {
        // Skipped during an open request so that the coroutine's own timer and button state is not
        // overwritten.
        if (mb_Open)
            return;

        // With every use and every open spent there is nothing left to wait for, so the timer and
        // reset button are hidden.
        if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount == Const.c_iUseMineMaxCount && EpicTales.s_Instance.m_ProductionMine.mi_OpenCount == Const.c_iMineOpenCount)
        {
            m_MineSubPopupCanvas.mg_Time.SetActive(false);
            m_MineSubPopupCanvas.mg_ResetBtn.SetActive(false);
            return;
        }
                    
        // Countdown to mf_DelayTime; the timer hides itself once it reaches 0.
        float Time = EpicTales.s_Instance.m_ProductionMine.mf_DelayTime - TimeManager.realtimeSinceStartup;

        m_MineSubPopupCanvas.mg_Time.SetActive(true);

        if (Time <= 0)
        {
            m_MineSubPopupCanvas.mt_Time.text = EpicTales.s_Instance.RemainTimeToString3(0);
            m_MineSubPopupCanvas.mg_Time.SetActive(false);
        }
        else
        {
            m_MineSubPopupCanvas.mt_Time.text = EpicTales.s_Instance.RemainTimeToString3((int)Time);
        }
    }

    void Update()
    {

        InitProduceTimeCheck();
        DelayProduceTimeCheck();
    }

    void OpenRockSetting()
    {
        m_ProductionMine = EpicTales.s_Instance.m_ProductionMine;

        for(int i = 0; i < m_RockCells.Length; i++)
        {
            m_RockCells[i].SetItemActive(false);
        }

        // Slots with id 0 are not dug yet. mlst_SlotOpen maps each dug entry to the rock cell that
        // shows it.
        for (int i = 0; i < m_ProductionMine.mlst_ItemVnum.Count; i++)
        {
            if (m_ProductionMine.mlst_ItemVnum[i] == 0)
                continue;

            m_RockCells[m_ProductionMine.mlst_SlotOpen[i]].Setting(m_ProductionMine.mlst_ItemVnum[i], m_ProductionMine.mlst_ItemCount[i]);
        }      
    }

    void CreateSubPopupCanvas()
    {
        if (m_MineSubPopupCanvas == null)
        {
            // Created once and kept, so later SettingPopup calls reuse the same canvas.
            GameObject subPopupCanvas = (GameObject)Instantiate(mg_SubPopupCanvasPrefab, Vector3.zero, Quaternion.identity);
            m_MineSubPopupCanvas = subPopupCanvas.GetComponent<MineSubPopupCanvas>();
        }
    }

    public void SettingPopup()
    {
        mg_TestResetBtn.SetActive(false);

        CreateSubPopupCanvas();
        mi_ClickCount = 0;

        // Every rock is given its index before the dug items are placed on the rocks.
        for(int i = 0; i < m_RockCells.Length; i++)
        {
            m_RockCells[i].IndexSetting(i);
        }

        OpenRockSetting();

        // Mine data is picked by lord level in bands of ten: levels 1 to 10 use key 1, and level
        // 25 uses key 3.
        m_ProductionMineElement = EpicTales.s_Instance.m_protoDataMgr.productionMineElementDic[(EpicTales.s_Instance.m_iLordLevel - 1) / 10 + 1];

        mi_OpenCount = Const.c_iMineOpenCount - EpicTales.s_Instance.m_ProductionMine.mi_OpenCount;
        mi_UseOpenCount = Const.c_iUseMineMaxCount - EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount;

        // Background choice: with no uses spent, it shows the background with the reset button and
        // no timer; with no opens left, only the background; otherwise the rocks are uncovered.
        if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount <= 0)
        {
            m_MineSubPopupCanvas.mg_AllOpenBg.SetActive(true);
            m_MineSubPopupCanvas.mg_Time.SetActive(false);
            m_MineSubPopupCanvas.mg_ResetBtn.SetActive(true);
        }
        else if (mi_OpenCount <= 0)
        {
            m_MineSubPopupCanvas.mg_AllOpenBg.gameObject.SetActive(true);
        }
        else
        {
            m_MineSubPopupCanvas.mg_AllOpenBg.gameObject.SetActive(false);
        }

        // With both counters at their maximum, the timer and reset button are hidden, matching
        // DelayProduceTimeCheck.
        if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount == Const.c_iUseMineMaxCount && EpicTales.s_Instance.m_ProductionMine.mi_OpenCount == Const.c_iMineOpenCount)
        {
            m_MineSubPopupCanvas.mg_Time.SetActive(false);
            m_MineSubPopupCanvas.mg_ResetBtn.SetActive(false);
        }

        if (Const.c_iUseMineMaxCount <= EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount)
            mt_Count.text = string.Format("<color=red>{0}/{1}</color>", mi_UseOpenCount, Const.c_iUseMineMaxCount);
        else
            mt_Count.text = string.Format("{0}/{1}", mi_UseOpenCount, Const.c_iUseMineMaxCount);

        // One image per open; for example, with 2 opens left, images 0 and 1 are white and the
        // rest gray.
        for(int i = 0; i < mi_ClickCountImage.Length; i++)
        {
            if (i < mi_OpenCount)
            {
                mi_ClickCountImage[i].color = Color.white;
            }
            else
            {
                mi_ClickCountImage[i].color = Color.gray;
            }
        }

        GetHeroSetting();

        if (EpicTales.IsTutorial(18))
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(18));
    }

    void GetHeroSetting()
    {
        int Vnum = 0;

        // The featured hero is the first reward with an id between 1 and 2999, the same range
        // GetItemEff uses for the hero effect.
        for(int i = 0; i < m_ProductionMineElement.productionProbDataList.Count; i++)
        {
            if(m_ProductionMineElement.productionProbDataList[i].ItemID < 3000 && m_ProductionMineElement.productionProbDataList[i].ItemID > 0)
            {
                Vnum = m_ProductionMineElement.productionProbDataList[i].ItemID;
                break;
            }
        }
        
        HeroElement heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum];
        mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(heroElement.heroIcon);
        mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(0);
        mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(heroElement.heroClass);
        mi_HeroRace.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroElement.heroRace);
        mt_HeroGrade.transform.parent.gameObject.SetActive(false);        
        mg_Seed.SetActive(false);

        // Ids above 2000 show the seed marker instead of a grade; a grade shows only when
        // startGrade is above 0.
        if (Vnum > 2000)
        {
            mg_Seed.SetActive(true);
        }
        else if (heroElement.startGrade > 0)
        {
            mt_HeroGrade.transform.parent.gameObject.SetActive(true);
            mt_HeroGrade.text = heroElement.startGrade.ToString();
        }
    }

    public void ClickRock(int index)
    {
        if (mb_Open)
            return;

        if (mi_OpenCount <= 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(164));
            return;
        }

        // Switching rocks restarts the tap count. Traced on one rock: taps 1 and 2 raise the count
        // to 1 and 2 and play a tap effect; tap 3 sees 2 + 1 >= 3 and opens the rock.
        if (mi_ClickIndex != index)
        {
            mi_ClickCount = 0;
        }

        mi_ClickIndex = index;

        if (mi_ClickCount + 1 >= 3)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)CIDSE.SND_UI_MINE_ROCK_OPEN_YOUNG, -1);
            OpenRock();            
        }
        else
        {
            mi_ClickCount++;
            mg_ClickEff = UIManager.s_Instance.ShowMineClickEff(m_RockCells[mi_ClickIndex].transform.position);
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)CIDSE.SND_UI_MINE_ROCK_OPEN_YOUNG, -1);
        }
    }

    void OpenRock()
    {
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        // mb_Open stays set for the whole request and blocks taps and closing; the coroutine
        // clears it on every outcome.
        mb_Open = true;
        StartCoroutine("coSendRockinItem");
    }

    void SetItem(int index)
    {
        // The server returns an index into productionProbDataList rather than an id; that entry's
        // id and count are placed on the tapped rock.
        mi_Vnum = m_ProductionMineElement.productionProbDataList[index].ItemID;        
        mi_Count = m_ProductionMineElement.productionProbDataList[index].ItemCnt;
        m_RockCells[mi_ClickIndex].Setting(mi_Vnum, mi_Count);
    }

    /// <summary>
    /// Sends the tapped rock index. The reply carries the reward, the index of the won entry and
    /// the new mine state, in that order.
    /// </summary>
    IEnumerator coSendRockinItem()
    {
        // 카드 뽑기 획득 아이템 보내기
        Response<SvrRewardItem, int, SvrProductionMine> _response = NetConnectionExtension.SendOPREncrypted<SvrRewardItem, int, SvrProductionMine>(NetworkMgr.GameServer, "SendGetRockinItem", mi_ClickIndex);
        yield return _response.WaitUntilDoneWithLoadingBar();

        if (_response.IsSucceeded)
        {
            EpicTales.s_Instance.AddRewardItemToInven(_response.Result1, false);
            SetItem(_response.Result2);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            // The new mine state is stored before SettingPopup so that the rebuilt counts, rocks
            // and background reflect this open; SettingPopup also zeroes the tap count.
            EpicTales.s_Instance.SetProductionInfo(_response.Result3);

            SettingPopup();

            GetItemEff(_response.Result1.Vnum);

            // The timer shows only when every open for this round is spent but uses remain.
            bool TimeState = false;
            m_MineSubPopupCanvas.mg_Time.SetActive(false);
            if (EpicTales.s_Instance.m_ProductionMine.mi_OpenCount >= Const.c_iMineOpenCount)
            {
                m_MineSubPopupCanvas.mg_AllOpenBg.gameObject.SetActive(true);
                if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount >= Const.c_iUseMineMaxCount)
                    TimeState = false;
                else
                    TimeState = true;
            }

            //5개의 아이템을 모두 다 획득 했는지 체크
            bool AllGetItem = true;
            for (int i = 0; i < EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum.Count; i++)
            {
                //아직 획득하지 않은 아이템의 vnum
                if (EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum[i] == 0)
                {
                    AllGetItem = false;
                }
            }

            // The reset button stays hidden through the one-second pause before the summary, and
            // mb_Open stays set, so no tap or close can interrupt it.
            m_MineSubPopupCanvas.mg_ResetBtn.SetActive(false);

            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)CIDSE.SND_UI_MINE_ALLOPEN, -1);

            if (AllGetItem)
            {
                if(TimeState)
                {
                    float fProduceTime = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
                    // A notification is scheduled only when more than 7200 seconds remain before
                    // the daily reset.
                    if(fProduceTime > 7200f)
                        LanberexService.SendNotification(1, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6124), 7200);
                }

                yield return new WaitForSeconds(1f);
                ShowAllOpenPopup();
            }

            m_MineSubPopupCanvas.mg_ResetBtn.SetActive(true);
            m_MineSubPopupCanvas.mg_Time.SetActive(TimeState);

            // Gem rewards add their count to the gem achievement, and the round's last open adds
            // one all-open day.
            if(TYPE_COMMON.FindType(_response.Result1.Vnum) == eItemKind.Gem)
            {
                EpicTales.s_Instance.AchievementUpdate(APK.ACHIEVEMENTCATEGORYCOUNTER.DIG_GEM, _response.Result1.Cnt);
            }

            if(_response.Result3.OpenCount == Const.c_iMineOpenCount)
            {
                EpicTales.s_Instance.AchievementUpdate(APK.ACHIEVEMENTCATEGORYCOUNTER.DIG_ALLOPENDAY, 1);
                EpicTales.s_Instance.SetRetention("Count_Mine");
            }
        }
        else if (_response.ReturnCode == (int)e_Mine_Error.NOT_ENOUGH_REMAIN)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(165));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(_response);
            DBG.Log(_response.ReturnCode);
            mb_Open = false;
            yield break;
        }

        mb_Open = false;
    }

    public void ShowAllOpenPopup()
    {
        EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)CIDSE.SND_UI_CLICK_DEFAULT, -1);

        // The property builds the summary popup on first use.
        m_MineSubPopupCanvas.MineAllOpenPopup.gameObject.SetActive(true);
        m_MineSubPopupCanvas.MineAllOpenPopup.SettingPopup();
    }

    public void ClickResetMine()
    {
        // Flag blocks repeat taps while a reset request is pending; the coroutine clears it on
        // every outcome.
        if (mb_SendResetMine)
            return;

        // Resets are refused locally once all daily uses are spent; the server can still refuse
        // with its own codes, handled in the coroutine.
        if (EpicTales.s_Instance.m_ProductionMine.mi_UseMineCount >= Const.c_iUseMineMaxCount)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(166));
            return;
        }

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        mb_SendResetMine = true;
        StartCoroutine("coSendResetMine");
    }

    IEnumerator coSendResetMine()
    {
        // The last tapped rock index goes with the request; on success it is cleared and the popup
        // is rebuilt.
        Response<SvrProductionMine> response = NetConnectionExtension.SendOPREncrypted<SvrProductionMine>(NetworkMgr.GameServer, "SendResetMine", mi_ClickIndex);
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.SetProductionInfo(response.Result);
            mi_ClickIndex = -1;
            SettingPopup();
        }
        else if (response.ReturnCode == (int)e_Mine_Error.MINE_RESET_COUNT)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(166));
        }
        else if (response.ReturnCode == (int)e_Mine_Error.NOT_USE_ERROR)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(167));
        }        
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            mb_SendResetMine = false;
            yield break;
        }

        mb_SendResetMine = false;
    }    

    public void TestReset()
    {
        if (mb_SendTestReset)
            return;

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        mb_SendTestReset = true;
        StartCoroutine("coSendTestResetMine");
    }

    IEnumerator coSendTestResetMine()
    {
        // Sends no rock index and rebuilds the popup from whatever state the server returns; its
        // button is hidden by each SettingPopup.
        Response<SvrProductionMine> response = NetConnectionExtension.SendOPREncrypted<SvrProductionMine>(NetworkMgr.GameServer, "SendAllResetMine");
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.SetProductionInfo(response.Result);
            mi_ClickIndex = -1;
            SettingPopup();
        }        
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            yield break;
        }

        mb_SendTestReset = false;
    }

    void GetItemEff(int Vnum)
    {
        // Ids 1 to 2999 get the hero effect and all others the item effect. Both play at the
        // tapped rock and are kept in mg_GetEff, which blocks HidePopup.
        if (Vnum > 0 && Vnum < 3000)
            mg_GetEff = UIManager.s_Instance.ShowMineGetHeroEff(m_RockCells[mi_ClickIndex].transform.position);
        else
            mg_GetEff = UIManager.s_Instance.ShowMineGetItemEff(m_RockCells[mi_ClickIndex].transform.position);
    }
}
