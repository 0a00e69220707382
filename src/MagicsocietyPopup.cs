/*
 * Runs a timed production popup: the player picks an item from a scrolling list of levels, starts
 * a production paid in gold, may finish it early for gems, cancel it, or collect the result when
 * it is done. The shared production state lives in EpicTales.s_Instance.m_ProductionMagicSociety.
 * SettingPopup reads it and rebuilds the costs, the in-progress view and the list cells. Every
 * successful server reply writes that state back through SetProductionInfo and then calls
 * SettingPopup again. Update polls each frame, counting down the remaining time and switching the
 * view to its completed layout at zero. Each server request runs as a coroutine behind its own
 * bool flag, so clicks are ignored while that flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class MagicsocietyPopup : UIPopup
{
    /// <summary>
    /// Holds one MakeItemCellInfo per production level. CreateCell fills it, while SelectItem and
    /// HidePopup rewrite each cell's selected index and then refresh the cells.
    /// </summary>
    public ReuseableScroller m_ReuseableScroller;

    /// <summary>
    /// Hidden again by SettingPopup every time the popup is set up.
    /// </summary>
    public GameObject mg_TestResetBtn;

    public Text mt_MakeTime;
    public GameObject mg_CompleteImage;
    /// <summary>
    /// Shows the chosen or producing item. Its active state is also read by CreateCell to set each
    /// cell's event flag, so its visibility has to be settled before the cells are built.
    /// </summary>
    public ItemKindSetting m_Item;
    /// <summary>
    /// Shows the same item vnum on the progress bar area while a production runs or is being
    /// finished.
    /// </summary>
    public ItemKindSetting m_ItemBarSet;

    /// <summary>
    /// The fill amount from 0 to 1 is the visible progress. ProgressImageBar sets it from the
    /// timer, and coSendMakeNow animates it up to 1.
    /// </summary>
    public Image mi_ItemBar;
    /// <summary>
    /// A marker whose local y position follows the fill level of mi_ItemBar.
    /// </summary>
    public Transform mt_ItemBarLight;
    public Text mt_Cash;
    public Text mt_Gold;
    public ButtonSound mg_MakeNowButtonSound;
    public ButtonSound mg_MakeButtonSound;
    public GameObject mg_MakeBtn;
    public GameObject mg_MakeCancelBtn;
    public GameObject mg_GetItemBtn;
    public Text mt_UseMakeCount;

    public ItemGetPopup m_ItemGetPopup;

    MagicSocityMakeCancelPopup m_MagicSocityMakeCancelPopup;
    MagicSocityMakeNowPopup m_MagicSocityMakeNowPopup;
    MagicSocietyItemInfoPopup m_MagicSocietyItemInfoPopup;

    /// <summary>
    /// These are the gem price for instant finish and the gold price for normal production, both
    /// taken from the cost row in GoodsSetting. They are zero when the vnum is not a recognised
    /// item kind.
    /// </summary>
    int mi_Cash;
    int mi_Gold;

    /// <summary>
    /// The selected or producing item vnum. A value of 0 means nothing is chosen, which ClickMake
    /// rejects. It is set back to 0 after a collect, cancel, instant finish or reset.
    /// </summary>
    int mi_MakeItemVnum;
    /// <summary>
    /// The slot sent with the instant finish, cancel and collect requests. SelectItem or
    /// SetNowMakeSlot sets it.
    /// </summary>
    int mi_MakeItemSlot;

    [HideInInspector]
    public bool mb_isMaking = false; //생산아이템 유무판단
    /// <summary>
    /// Latched once the remaining time reaches zero, so MakeTimeUpdate stops rewriting the UI every
    /// frame. It is cleared after a collect, cancel, instant finish or reset.
    /// </summary>
    bool mb_MakeComplete = false; //제작완료여부

    /// <summary>
    /// Each of these flags is true while its request coroutine is pending, and the matching click
    /// handler returns early while it is set.
    /// </summary>
    bool mb_MakeNowState = false;
    bool mb_MakeState = false;
    bool mb_MakeCancelState = false;
    bool mb_GetItemState = false;
    bool mb_TestResetBtn = false;
    /// <summary>
    /// True while the instant finish fill animation plays. HidePopup refuses to close during that
    /// time.
    /// </summary>
    bool mb_isEffPlay = false;

    /// <summary>
    /// The cost row picked by item grade in GoodsSetting, supplying Gem, Gold and Time.
    /// SelectItemView and coSendMake read Time from it, so GoodsSetting must have chosen a row
    /// first.
    /// </summary>
    SpellAcademyData m_SpellAcademyData;
    /// <summary>
    /// Closes from the inside out. Each call closes the first open child popup it finds, in a fixed
    /// order, and returns. The popup itself hides only when no child is open. It does nothing while
    /// an instant finish request or its animation is running.
    /// </summary>
    public void HidePopup()
    {
        if (mb_MakeNowState)
        {
            return;
        }
        if (mb_isEffPlay)
        {
            return;
        }
        if (m_MagicSocietyItemInfoPopup != null && m_MagicSocietyItemInfoPopup.gameObject.activeSelf)
        {
            m_MagicSocietyItemInfoPopup.gameObject.SetActive(false);
            return;
        }
        if (m_MagicSocityMakeNowPopup != null && m_MagicSocityMakeNowPopup.gameObject.activeSelf)
        {
            m_MagicSocityMakeNowPopup.gameObject.SetActive(false);
            return;
        }
        if (m_ItemGetPopup != null && m_ItemGetPopup.gameObject.activeSelf)
        {
            m_ItemGetPopup.gameObject.SetActive(false);
            return;
        }
        if (m_MagicSocityMakeCancelPopup != null && m_MagicSocityMakeCancelPopup.gameObject.activeSelf)
        {
            m_MagicSocityMakeCancelPopup.gameObject.SetActive(false);
            return;
        }

        // When the production vnum is zero or negative, every cell's selection is cleared, so a
        // half-made choice is not shown the next time the popup is drawn.
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum <= 0)
        {
            for(int i=0; i<m_ReuseableScroller.Count; i++)
            {

                ((MakeItemCellInfo)m_ReuseableScroller[i]).mi_ItemSelectIndex = -1;
            }
            m_ReuseableScroller.RefreshAll();
        }
        UIManager.s_Instance.HidePopup(POPUPNAME_E.MagicsocietyPopup);
    }
    /// <summary>
    /// Maps the item kind to a grade, and the grade picks the cost row. For example, an item with
    /// ItemGrade 3 reads spellAcademyDataList[2], and an avatar whose hero start grade is 2 uses
    /// grade 8 and so index 7. An unknown kind, such as vnum 0, zeroes both prices, disables both
    /// buttons, hides the preview and returns without changing m_SpellAcademyData.
    /// </summary>
    private void GoodsSetting(int Vnum)  //재화셋팅
    {
        int Grade = 0;
        switch (TYPE_COMMON.FindType(Vnum))
        {
            case eItemKind.Gem:
                Grade = 1;
                break;
            case eItemKind.SoulStone:
                Grade = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[Vnum].Quality;
                break;
            case eItemKind.Hero:
                Grade = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum].startGrade;
                break;
            case eItemKind.Avatar:
                Grade = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum].startGrade+6;
                break;
            case eItemKind.Item:
                Grade = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum].ItemGrade;
                break;
            default:
                mi_Cash = 0;
                mi_Gold = 0;
                mg_MakeButtonSound.interactable = false;
                mg_MakeNowButtonSound.interactable = false;
                SelectItemView(false);
                mt_Cash.text = mi_Cash.ToString("n0");
                mt_Gold.text = mi_Gold.ToString("n0");
                return;
        }
        // Grade - 1 is used because grades start at 1 while list indexes start at 0. Gems always
        // use the first row.
        m_SpellAcademyData = EpicTales.s_Instance.m_protoDataMgr.SpellAcademyDataElement.spellAcademyDataList[Grade - 1];

        mi_Cash = m_SpellAcademyData.Gem;
        mi_Gold = m_SpellAcademyData.Gold;
        mg_MakeButtonSound.interactable = true;
        mg_MakeNowButtonSound.interactable = true;
        mt_Cash.text = mi_Cash.ToString("n0");
        mt_Gold.text = mi_Gold.ToString("n0");
    }

    /// <summary>
    /// Called when the popup opens and after each successful server reply. The order matters:
    /// GoodsSetting sets prices and buttons, MakingSetting decides whether m_Item is shown, and
    /// CreateCell then reads that visibility for each cell.
    /// </summary>
    public void SettingPopup()  //팝업셋팅
    {
        mg_TestResetBtn.SetActive(false);
        if (m_MagicSocityMakeNowPopup != null)
        {
            m_MagicSocityMakeNowPopup.gameObject.SetActive(false);
        }
        if (m_MagicSocityMakeCancelPopup != null)
        {
            m_MagicSocityMakeCancelPopup.gameObject.SetActive(false);
        }
        if (m_MagicSocietyItemInfoPopup != null)
        {
            m_MagicSocietyItemInfoPopup.gameObject.SetActive(false);
        }


        mi_MakeItemVnum = EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum;
        // Formats the used production count next to the maximum count constant.
        mt_UseMakeCount.text = string.Format(Translation.GetStr(145),EpicTales.s_Instance.m_ProductionMagicSociety.mi_UseMakeCount,Const.c_iMagicSocietyMaxMakeCount);
        GoodsSetting(mi_MakeItemVnum);
        MakingSetting();
        CreateCell();
        // Overrides the button state left by GoodsSetting. Instant finish stays clickable only
        // while a production is running (vnum above 0 or equal to -2) and the completed image is
        // not shown.
        if (mg_CompleteImage.activeSelf)
        {
            mg_MakeNowButtonSound.interactable = false;
        }
        else if (mi_MakeItemVnum > 0 || mi_MakeItemVnum == -2)
        {
            mg_MakeNowButtonSound.interactable = true;
        }
        else
        {
            mg_MakeNowButtonSound.interactable = false;
        }
        // The tutorial is ended through a coroutine on the global instance rather than on this
        // popup.
        if (EpicTales.IsTutorial(17) == true)    //선택을 잘못해 튜토리얼이 꼬여서 수정
        {
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(17));
        }
    }
    /// <summary>
    /// A vnum above 0, or exactly -2, counts as an item in production. In that case the Make button
    /// is hidden and the item is shown in both icons. Otherwise the view goes back to the idle
    /// layout with only the Make button visible.
    /// </summary>
    private void MakingSetting() //생산중인 아이템이 있는지 체크하여 UI셋팅
    {
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum > 0 || EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum == -2)
        {
            mb_isMaking = true;
            mg_MakeBtn.SetActive(false);
            m_Item.gameObject.SetActive(true);
            m_Item.SetItem(EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum, 1);
            m_ItemBarSet.SetItem(EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum, 1);
            mt_ItemBarLight.gameObject.SetActive(false);
        }
        else
        {
            mb_isMaking = false;

            m_Item.gameObject.SetActive(false);
            mg_CompleteImage.SetActive(false);
            mg_MakeBtn.SetActive(true);
            mg_GetItemBtn.SetActive(false);
            mg_MakeCancelBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Runs every frame from Update. It returns early when nothing is in production or the finish
    /// has already been latched.
    /// </summary>
    private void MakeTimeUpdate() //생산목록 남은시간 업데이트
    {
        if (mb_isMaking == false)
        {
            return;
        }

        if (mb_MakeComplete == true)
        {
            return;
        }
        // Remaining seconds are the stored end time minus the current real time, truncated to an
        // int. For example, an end time of 1000.7 with a current time of 995.2 gives 5, and a
        // current time of 1000.2 gives 0, which takes the completion branch.
        int m_RemainTime = (int)(EpicTales.s_Instance.m_ProductionMagicSociety.mf_ProductionTime - TimeManager.realtimeSinceStartup);
        mi_ItemBar.gameObject.SetActive(true); //이미지 셋팅
        
        // Completion switches the buttons from cancel to collect, fills the bar, latches
        // mb_MakeComplete, and closes any instant finish or cancel confirmation that no longer
        // applies.
        if (m_RemainTime <= 0)
        {
            mg_MakeCancelBtn.SetActive(false);
            mg_MakeNowButtonSound.interactable = false;
            mg_GetItemBtn.SetActive(true);
            mt_MakeTime.text = Translation.GetStr(151);
            mg_CompleteImage.SetActive(true);
            mb_MakeComplete = true;
            m_Item.gameObject.SetActive(true);
            mi_ItemBar.fillAmount = 1;
            mt_ItemBarLight.gameObject.SetActive(false);
            if (m_MagicSocityMakeNowPopup != null)
            {
                m_MagicSocityMakeNowPopup.gameObject.SetActive(false);
            }
            if (m_MagicSocityMakeCancelPopup != null)
            {
                m_MagicSocityMakeCancelPopup.gameObject.SetActive(false);
            }
            return;
        }
        mg_CompleteImage.SetActive(false);
        mg_MakeCancelBtn.SetActive(true);
        mg_GetItemBtn.SetActive(false);
        mt_MakeTime.text = string.Format(Translation.GetStr(150), EpicTales.s_Instance.RemainTimeToString2(m_RemainTime));


        ProgressImageBar();
    }
    /// <summary>
    /// Treats mf_StartProductionTime as the total duration, so elapsed time is the total minus the
    /// remaining time. For example, a total of 600 with 150 remaining gives an elapsed time of 450
    /// and a fill of 0.75. The marker's y position is then -120 * 0.25 + 61.5 = 31.5, moving from
    /// -58.5 when empty to 61.5 when full.
    /// </summary>
    private void ProgressImageBar()
    {
        mt_ItemBarLight.gameObject.SetActive(true);
        float m_RemainTime = EpicTales.s_Instance.m_ProductionMagicSociety.mf_StartProductionTime - (EpicTales.s_Instance.m_ProductionMagicSociety.mf_ProductionTime - TimeManager.realtimeSinceStartup); 
        float m_Percent = m_RemainTime / EpicTales.s_Instance.m_ProductionMagicSociety.mf_StartProductionTime;
        mi_ItemBar.fillAmount = m_Percent;
        mt_ItemBarLight.localPosition = new Vector3(mt_ItemBarLight.localPosition.x, -120 * (1 - m_Percent) + 61.5f, mt_ItemBarLight.localPosition.z);
    }
    /// <summary>
    /// The info popup is created from its bundle prefab on first use, parented under this popup,
    /// and reused afterward. It is placed 1.5 world units above the given position.
    /// </summary>
    public void ShowItemInfo(int Vnum, Vector3 Pos)
    {
        if (m_MagicSocietyItemInfoPopup == null)
        {
            GameObject Prefab = BundleResources.Load("Prefabs/UI/Popup/MagicSocietyItemInfoPopup") as GameObject;
            GameObject Obj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);

            Obj.transform.SetParent(transform);
            Obj.transform.localScale = Vector3.one;

            m_MagicSocietyItemInfoPopup = Obj.GetComponent<MagicSocietyItemInfoPopup>();
        }

        m_MagicSocietyItemInfoPopup.gameObject.SetActive(true);
        m_MagicSocietyItemInfoPopup.transform.position = new Vector3(Pos.x,Pos.y+1.5f,Pos.z);
        m_MagicSocietyItemInfoPopup.Setting(Vnum);
    }
    void Update()
    {
        MakeTimeUpdate(); //실시간 제작시간 변경 

        // Any release of the primary mouse button hides the item info popup.
        if (Input.GetMouseButtonUp(0))
        {
            if(m_MagicSocietyItemInfoPopup != null)
            {
                m_MagicSocietyItemInfoPopup.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Rebuilds every cell from the keys of productionSpellElementDic, storing each key as that
    /// cell's level. Cells follow the dictionary's enumeration order.
    /// </summary>
    private void CreateCell()
    {
        m_ReuseableScroller.Clear();
        int Cnt = 1;
        List<int> m_ProductionList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.productionSpellElementDic.Keys);

        for (int i = 0; i < m_ProductionList.Count; i++)
        {
            var CellInfo = new MakeItemCellInfo();
            CellInfo.mi_Index = i;
            CellInfo.m_ProductionSpellElement = EpicTales.s_Instance.m_protoDataMgr.productionSpellElementDic[m_ProductionList[i]];
            CellInfo.mi_Level = m_ProductionList[i];

            CellInfo.mi_MakeVnum = EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum; //생산중인 Vnum , 0 = 생산중 아님
            CellInfo.mi_ItemSelectIndex = -1;
            // Marks which entry of this level's list equals the producing vnum. If several entries
            // match, the last one wins. If none match, the index stays -1.
            for (int j = 0; j < CellInfo.m_ProductionSpellElement.productionSpellDataList.Count; j++)
            {
                if (CellInfo.m_ProductionSpellElement.productionSpellDataList[j] == CellInfo.mi_MakeVnum)
                {
                    CellInfo.mi_ItemSelectIndex = j;
                }
            }
            // The event flag copies the current visibility of m_Item, which MakingSetting and
            // GoodsSetting have just set.
            if (m_Item.gameObject.activeSelf) //생산중인 Vnum , 0 이면 활성화 , 생산중 이면 비활성화 
            {
                CellInfo.mb_EventTrigger = true;
            }
            else
            {
                CellInfo.mb_EventTrigger = false;
            }
            // Levels above the lord level fade out. The first locked level met gets alpha 0.25 and
            // later ones get 0. For example, with lord level 5 and keys 1 to 8 in order, key 6
            // gets 0.25, keys 7 and 8 get 0, and keys 1 to 5 get 1.
            if (m_ProductionList[i] > EpicTales.s_Instance.m_iLordLevel)
            {
                if (Cnt == 1)
                {
                    CellInfo.mf_Alpha = 0.25f;
                }
                else
                {
                    CellInfo.mf_Alpha = 0f;
                }
                
                Cnt++;
            }
            else
            {
                CellInfo.mf_Alpha = 1f;
            }
            m_ReuseableScroller.Add(CellInfo);
           
        }
    }

    /// <summary>
    /// Ignored while an instant finish is pending. It keeps the selection only on the clicked cell.
    /// GoodsSetting runs before SelectItemView because the preview's time text reads the cost row
    /// that GoodsSetting picks.
    /// </summary>
    public void SelectItem(int Index, int selectitem,int ItemVnum, int ItemSlot)
    {
        if (mb_MakeNowState)
        {
            return;
        }
        mi_MakeItemVnum = ItemVnum;
        mi_MakeItemSlot = ItemSlot;
        for (int i = 0; i < m_ReuseableScroller.Count; i++)
        {
            if (i == Index)
            {
                ((MakeItemCellInfo)m_ReuseableScroller[i]).mi_ItemSelectIndex = selectitem;
            }
            else
            {
                ((MakeItemCellInfo)m_ReuseableScroller[i]).mi_ItemSelectIndex = -1;
            }
        }
        m_ReuseableScroller.RefreshAll();
        GoodsSetting(mi_MakeItemVnum); //재화
        SelectItemView(true);
    }
    /// <summary>
    /// When false, it hides the preview and clears the time text. When true, it shows the chosen
    /// item with the progress bar hidden and displays the full duration from the cost row.
    /// </summary>
    void SelectItemView(bool view)
    {
        if (view == false)
        {
            m_Item.gameObject.SetActive(false);
            mt_ItemBarLight.gameObject.SetActive(false);
            mt_MakeTime.text = string.Empty;
            return;
        }
        m_Item.gameObject.SetActive(true);
        m_Item.SetItem(mi_MakeItemVnum, 1);
        mi_ItemBar.gameObject.SetActive(false);
        mt_ItemBarLight.gameObject.SetActive(false);
        mt_MakeTime.text = string.Format(Translation.GetStr(150), EpicTales.s_Instance.RemainTimeToString2((int)m_SpellAcademyData.Time));
    }


    public void ClickMakeNow() //즉시 완료 버튼
    {
        if (mb_MakeNowState)
        {
            return;
        }

        // Checks gems before opening the confirmation popup, which receives the same gem price.
        if (EpicTales.s_Instance.m_iGem < mi_Cash)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
            return;
        }
        // Refused only when no uses remain and the remaining time has also run out. Either
        // condition alone lets the request continue.
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_UseMakeCount <= 0 && (int)(EpicTales.s_Instance.m_ProductionMagicSociety.mf_ProductionTime - TimeManager.realtimeSinceStartup) <= 0) 
        {  
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
            return;
        }

        if (m_MagicSocityMakeNowPopup == null)
        {
            GameObject Prefab = BundleResources.Load("Prefabs/UI/Popup/MagicSocietyMakeNowPopup") as GameObject;
            GameObject Obj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);

            Obj.transform.SetParent(transform);
            Obj.transform.localScale = Vector3.one;

            m_MagicSocityMakeNowPopup = Obj.GetComponent<MagicSocityMakeNowPopup>();
        }

        m_MagicSocityMakeNowPopup.gameObject.SetActive(true);
        m_MagicSocityMakeNowPopup.SettingPopup(mi_Cash);
    }


    /// <summary>
    /// Repeats the gem and count checks at the moment of sending and adds a connection check. The
    /// flag is set before the coroutine starts, so further clicks on instant finish are dropped.
    /// </summary>
    public void MakeNow() //즉시 완료 
    {
        if (EpicTales.s_Instance.m_iGem < mi_Cash)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
            return;
        }
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_UseMakeCount <= 0 && (int)(EpicTales.s_Instance.m_ProductionMagicSociety.mf_ProductionTime - TimeManager.realtimeSinceStartup) <= 0) 
        {  
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
            return;
        }
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        mb_MakeNowState = true;
        StartCoroutine("coSendMakeNow");
    }

    IEnumerator coSendMakeNow()
    {
        // Sends the vnum and slot. On success, Result1 is the new production state, Result2 is the
        // received reward, and Result3 is the new gem total.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionMagicSociety, SvrRewardItem, int>("SendMakeNow", mi_MakeItemVnum,mi_MakeItemSlot);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            LanberexService.SendClearNotification((int)Translation.CONTENTS.SpreadMagic);            
            EpicTales.s_Instance.SetProductionInfo(response.Result1);
            EpicTales.s_Instance.AddRewardItemToInven(response.Result2, false);
            EpicTales.s_Instance.m_iGem = response.Result3;
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            
            //연출 생산품 정보
            mi_ItemBar.gameObject.SetActive(true);
            mt_ItemBarLight.gameObject.SetActive(true);
            mg_CompleteImage.SetActive(true);
            m_Item.SetItem(mi_MakeItemVnum, 1);
            m_ItemBarSet.SetItem(mi_MakeItemVnum, 1);
            mb_isMaking = false;
            
            // The animation length grows with the unfilled part of the bar: 0.25 seconds from
            // empty, and 0.1 seconds from a fill of 0.6. When the bar is already full, TimeSpeed
            // is 0 and the division yields NaN, but the fill check breaks out of the loop before
            // that value is used.
            float TimeSpeed = 0.25f * (1 - mi_ItemBar.fillAmount);
            float Time = TimeSpeed + TimeManager.realtimeSinceStartup;
            float OldValue = 0;
            
            mb_isEffPlay = true;
            while (true)
            {
                float PTime = TimeSpeed - (Time - TimeManager.realtimeSinceStartup);
                float Value = (PTime / TimeSpeed) - (OldValue);
                if (mi_ItemBar.fillAmount >= 1)
                {
                    mi_ItemBar.fillAmount = 1;
                    mt_ItemBarLight.gameObject.SetActive(false);
                    break;
                }
                mi_ItemBar.fillAmount += (Value);
                mt_ItemBarLight.localPosition = new Vector3(mt_ItemBarLight.localPosition.x, -120 * (1 - mi_ItemBar.fillAmount) + 61.5f, mt_ItemBarLight.localPosition.z);
                OldValue = Value;
                yield return null;
            }
            // A short pause after the bar fills before the popup can close again and the reward
            // popup appears.
            yield return new WaitForSeconds(0.2f);
            mb_isEffPlay = false;

            if (m_ItemGetPopup == null)
            {
                GameObject Prefab = BundleResources.Load("Prefabs/UI/Popup/ItemGetPopup") as GameObject;
                GameObject Obj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);

                Obj.transform.SetParent(transform);
                Obj.transform.localScale = Vector3.one;

                m_ItemGetPopup = Obj.GetComponent<ItemGetPopup>();
            }

            m_ItemGetPopup.gameObject.SetActive(true);

            

            // The reward popup shows the kind, vnum and count of the item the server returned.
            eItemKind m_Kind = TYPE_COMMON.FindType(response.Result2.Vnum);
            m_ItemGetPopup.SettingPopup(m_Kind, response.Result2.Vnum, response.Result2.Cnt);
            
           

            // The achievement is advanced by one per finished production.
            EpicTales.s_Instance.AchievementUpdate((int)eACHIEVEMENT.MakeSpellCount,1);

            // Clears the local view and the latch, then SettingPopup rebuilds everything from the
            // production state just stored.
            mg_CompleteImage.SetActive(false);
            mi_ItemBar.fillAmount = 0;
            m_Item.gameObject.SetActive(false);
            mb_MakeComplete = false;
            mi_MakeItemVnum = 0;
            SettingPopup();
            EpicTales.s_Instance.SetRetention("Buy_MagicTower");
        }
        else if (response.ReturnCode == 69)//REQUEST_ACCELERATION_CHANGE_NOT_EXIST(69, "Error/Acceleration/Error_Acceleration_Change_Not_Exist"),
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
        }
        else if (response.ReturnCode == 9) //NOT_ENOUGH_SPELL_PREMIUM(9, "Error/Not_Enough_Spell_Premium"), //물무 부족
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (response.ReturnCode == 44) //BLOCK_VOX_MANIPULATING(44, "Block/Block_Vox_Manipulating"), // 조작 명령 중
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34)); //조작 명령 중
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            mb_MakeNowState = false;
            yield break;
        }
        // Every branch clears the flag, including the error branch just before its yield break.
        mb_MakeNowState = false;
    }

    /// <summary>
    /// Checks run in this order: a selection exists, uses remain, there is enough gold, and the
    /// client is connected. Only then is the flag set and the request started.
    /// </summary>
    public void ClickMake() //제작 버튼
    {
        if (mb_MakeNowState)
        {
            return;
        }

        if (mb_MakeState)
        {
            return;
        }
        if (mi_MakeItemVnum == 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(152)); //제작할 아이템을 선택해주세요
            return;
        }
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_UseMakeCount <= 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
            return;
        }
        // Compares against the gold price that GoodsSetting stored for the current selection.
        if (mi_Gold > EpicTales.s_Instance.m_iGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }
        if (EpicTales.s_Instance.m_ProductionMagicSociety.mi_UseMakeCount <= 0) //무료 
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
            return;
        }

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        mb_MakeState = true;

        StartCoroutine("coSendMake");
    }

    IEnumerator coSendMake()
    {
        // Sends only the vnum. On success, Result1 is the production state and Result2 is the new
        // gold total.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionMagicSociety, int>("SendMakeNormal", mi_MakeItemVnum);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            // Schedules a local notification whose delay is the cost row's Time, so it should fire
            // when the production ends.
            LanberexService.SendNotification((int)Translation.CONTENTS.SpreadMagic, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6128), (int)m_SpellAcademyData.Time);
            DBG.Log((int)m_SpellAcademyData.Time);
            EpicTales.s_Instance.SetProductionInfo(response.Result1);
            EpicTales.s_Instance.m_iGold = response.Result2;
            // SettingPopup now finds a positive vnum and switches to the in-progress view, which
            // Update then counts down.
            SettingPopup();
        }
        else if (response.ReturnCode == 8) //NOT_ENOUGH_SPELL_GOLD(8, "Error/Not_Enough_Spell_Gold"), //골드 부족
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
        }
        else if (response.ReturnCode == 63) //NOT_ENOUGH_PRODUCTION_COUNT(63, "Error/Not_Enough_Production_Count"), // 생산 가능 횟수가 없을 때
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(154));
        }
        else if (response.ReturnCode == 44) //BLOCK_VOX_MANIPULATING(44, "Block/Block_Vox_Manipulating"), // 조작 명령 중
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34)); //조작 명령 중
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            mb_MakeState = false;
            yield break;
        }
        mb_MakeState = false;
    }

    /// <summary>
    /// Only opens the confirmation popup. The cancel request itself is sent by MakeCancel.
    /// </summary>
    public void ClickMakeCancel() //생산 취소
    {
        if (mb_MakeNowState)
        {
            return;
        }
        if (m_MagicSocityMakeCancelPopup == null)
        {
            GameObject Prefab = BundleResources.Load("Prefabs/UI/Popup/MagicSocietyMakeCancelPopup") as GameObject;
            GameObject Obj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);

            Obj.transform.SetParent(transform);
            Obj.transform.localScale = Vector3.one;

            m_MagicSocityMakeCancelPopup = Obj.GetComponent<MagicSocityMakeCancelPopup>();
        }
        m_MagicSocityMakeCancelPopup.gameObject.SetActive(true);
    }
    /// <summary>
    /// Guarded by its own flag and by the connection check. It does not check the instant finish
    /// flag.
    /// </summary>
    public void MakeCancel() //생산취소
    {
        if (mb_MakeCancelState)
        {
            return;
        }
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        mb_MakeCancelState = true;
        StartCoroutine("coSendMakeCancel");
    }

    IEnumerator coSendMakeCancel()
    {
        // Sends only the slot. On success, the scheduled notification is cleared and the view is
        // reset to the idle layout before rebuilding.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionMagicSociety>("SendMakeCancel", mi_MakeItemSlot);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            LanberexService.SendClearNotification((int)Translation.CONTENTS.SpreadMagic);            
            EpicTales.s_Instance.SetProductionInfo(response.Result);
            mb_isMaking = false;
            mg_CompleteImage.SetActive(false);
            mi_ItemBar.fillAmount = 0;
            mt_ItemBarLight.gameObject.SetActive(false);
            m_Item.gameObject.SetActive(false);
            mb_MakeComplete = false;
            mi_MakeItemVnum = 0;
            SettingPopup();
        }
        else if (response.ReturnCode == 9) //NOT_ENOUGH_SPELL_PREMIUM(9, "Error/Not_Enough_Spell_Premium"), //물무 부족
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            mb_MakeCancelState = false;
            yield break;
        }
        mb_MakeCancelState = false;
    }

    /// <summary>
    /// Ignored while an instant finish or another collect is pending, and refused when there is no
    /// connection.
    /// </summary>
    public void ClickGetItem() //생산 완료후 물품수령
    {
        if (mb_MakeNowState)
        {
            return;
        }
        if (mb_GetItemState)
        {
            return;
        }
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        mb_GetItemState = true;

        StartCoroutine("coSendGetItem");
    }

    IEnumerator coSendGetItem()
    {
        // The result order is the reverse of instant finish: Result1 is the reward and Result2 is
        // the production state.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrRewardItem, SvrProductionMagicSociety>("SendMagicSocietyGetItem", mi_MakeItemSlot);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            if (m_ItemGetPopup == null)
            {
                GameObject Prefab = BundleResources.Load("Prefabs/UI/Popup/ItemGetPopup") as GameObject;
                GameObject Obj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);

                Obj.transform.SetParent(transform);
                Obj.transform.localScale = Vector3.one;

                m_ItemGetPopup = Obj.GetComponent<ItemGetPopup>();
            }

            // The reward popup is filled before the item is added to the inventory and before the
            // production state is replaced.
            m_ItemGetPopup.gameObject.SetActive(true);
            eItemKind m_Kind = TYPE_COMMON.FindType(response.Result1.Vnum);
            m_ItemGetPopup.SettingPopup(m_Kind, response.Result1.Vnum, response.Result1.Cnt);
            EpicTales.s_Instance.AddRewardItemToInven(response.Result1, false);
            EpicTales.s_Instance.SetProductionInfo(response.Result2);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            mb_isMaking = false;
            mg_CompleteImage.SetActive(false);
            mi_ItemBar.fillAmount = 0;
            m_Item.gameObject.SetActive(false);
            mb_MakeComplete = false;
            mi_MakeItemVnum = 0;
            // Rebuilds from the cleared production state, returning the popup to the idle layout
            // with the Make button.
            SettingPopup();
            EpicTales.s_Instance.SetRetention("Count_MagicTower");
        }
        else if (response.ReturnCode == 69)//REQUEST_ACCELERATION_CHANGE_NOT_EXIST(69, "Error/Acceleration/Error_Acceleration_Change_Not_Exist"),
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
        }
        else if (response.ReturnCode == 9) //NOT_ENOUGH_SPELL_PREMIUM(9, "Error/Not_Enough_Spell_Premium"), //물무 부족
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (response.ReturnCode == 62) //NOT_COMPLETED_SPELL(62, "Error/Not_Completed_Spell"), // 생성이 아직 안 됐을 때
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(154));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            mb_GetItemState = false;
            yield break;
        }
        mb_GetItemState = false;
    }

    /// <summary>
    /// Guarded by its own flag, which is set before the coroutine starts.
    /// </summary>
    public void ClickTestReset()
    {
        if (mb_TestResetBtn)
        {
            return;
        }
        mb_TestResetBtn = true;
        StartCoroutine("coSendTestReset");
    }
    IEnumerator coSendTestReset()
    {
        // Sends no arguments. On success, it resets the view the same way a collect does, then
        // rebuilds.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionMagicSociety>("SendMagicSocietyTestReset");

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.SetProductionInfo(response.Result);
            mb_isMaking = false;
            mg_CompleteImage.SetActive(false);
            mi_ItemBar.fillAmount = 0;
            m_Item.gameObject.SetActive(false);
            mb_MakeComplete = false;
            mi_MakeItemVnum = 0;
            SettingPopup();
        }
        else if (response.ReturnCode == 69)//REQUEST_ACCELERATION_CHANGE_NOT_EXIST(69, "Error/Acceleration/Error_Acceleration_Change_Not_Exist"),
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(153)); //무료가속 만료
        }
        else if (response.ReturnCode == 9) //NOT_ENOUGH_SPELL_PREMIUM(9, "Error/Not_Enough_Spell_Premium"), //물무 부족
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
            yield break;
        }
        mb_TestResetBtn = false;
    }
    /// <summary>
    /// Sets the slot used later by the instant finish, cancel and collect requests.
    /// </summary>
    public void SetNowMakeSlot(int slot)
    {
        mi_MakeItemSlot = slot;

    }
}
