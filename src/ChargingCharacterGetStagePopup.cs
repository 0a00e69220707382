/*
 * Lists the stages where a hero, a soul stone slot or an item can be obtained. Each SettingPopup
 * overload stores its source, sets the title and calls a matching fill method. That method clears
 * the shared scroller and adds one HeroGetStageCellInfo for each acquisition entry, along with its
 * list index. An empty list shows the no-stage object instead of focusing a cell. The hero and
 * soul stone overloads mark the hero place menu as the menu to return to, and HidePopup resets
 * that mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterGetStagePopup : UIPopup
{
    public Text mt_Title;
    public ReuseableScroller m_ReuseableScroller;
    public GameObject mg_NotGetStage;

    BaseObj m_BaseObj;
    HeroElement m_HeroElement;
    ItemElement m_ItemElement;

    int mi_SoulStoneSlot;

    public void HidePopup()
    {
        // Reset here because the hero and soul stone setups set it to HeroPlaceMenu; the item
        // setup leaves it unchanged.
        EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.NONE;

        //  스크롤뷰 객체 삭제
        m_ReuseableScroller.Clear();
        m_ReuseableScroller.ForceUpdate();

        UIManager.s_Instance.HidePopup(POPUPNAME_E.CharacterGetStagePopup);
    }

    // 영웅 정보창
    public void SettingPopup(BaseObj bo)
    {
        m_BaseObj = bo;
        mt_Title.text = Translation.GetStr(245);
        // From here on only the hero element's acquisition list is used; the base object itself
        // stays in m_BaseObj.
        m_HeroElement = m_BaseObj.heroElement;

        GetHeroStageSetting();

        EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroPlaceMenu;
    }

    // 클래스 정보창
    public void SettingPopup(int SoulStoneSlot)
    {
        mi_SoulStoneSlot = SoulStoneSlot;
        mt_Title.text = Translation.GetStr(246);
        GetSoulStoneStageSetting();

        EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroPlaceMenu;
    }

    // 아이템 정보창
    public void SettingPopup(ItemElement ie)
    {
        m_ItemElement = ie;

        // Only these two item types set a title; any other type keeps whatever title was left from
        // the previous opening.
        if (m_ItemElement.ItemType == eItemType.BookPiece)
        {
            mt_Title.text = Translation.GetStr(486);
        }
        else if (m_ItemElement.ItemType == eItemType.LegendEquipMaterial)
        {
            mt_Title.text = Translation.GetStr(487);
        }

        GetItemStageSetting();
    }

    //------------------------------------------------------------------------------------
    // 영웅 획득 스테이지
    //------------------------------------------------------------------------------------

    void GetHeroStageSetting()
    {
        m_ReuseableScroller.Clear();

        for (int i = 0; i < m_HeroElement.heroGetInfoList.Count; i++)
        {
            HeroGetStageCellInfo info = new HeroGetStageCellInfo();
            info.mi_Index = i;
            info.m_ItemGetInfo = m_HeroElement.heroGetInfoList[i];
            // False marks an ordinary stage entry; only the soul stone fill sets it true and also
            // passes the slot.
            info.mb_isSoulStoneStage = false;
            m_ReuseableScroller.Add(info);
        }

        // The count check after the loop covers an empty acquisition list: the placeholder is
        // shown and no index is focused.
        if (m_ReuseableScroller.Count == 0)
        {
            mg_NotGetStage.SetActive(true);
        }
        else
        {
            m_ReuseableScroller.FocusIndex(0);
            mg_NotGetStage.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------
    // 아이템 획득 스테이지
    //------------------------------------------------------------------------------------

    void GetItemStageSetting()
    {
        m_ReuseableScroller.Clear();

        for (int i = 0; i < m_ItemElement.itemGetInfoList.Count; i++)
        {
            HeroGetStageCellInfo info = new HeroGetStageCellInfo();
            info.mi_Index = i;
            info.m_ItemGetInfo = m_ItemElement.itemGetInfoList[i];
            info.mb_isSoulStoneStage = false;
            m_ReuseableScroller.Add(info);
        }

        if (m_ReuseableScroller.Count == 0)
        {
            mg_NotGetStage.SetActive(true);
        }
        else
        {
            m_ReuseableScroller.FocusIndex(0);
            mg_NotGetStage.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------
    // 클래스 획득 스테이지
    //------------------------------------------------------------------------------------

    void GetSoulStoneStageSetting()
    {
        m_ReuseableScroller.Clear();

        // The slot is used directly as a dictionary key, so an acquisition entry must exist for
        // every slot the popup is opened with.
        SoulStoneGetStageElement soulGetStageEle = EpicTales.s_Instance.m_protoDataMgr.soulStoneGetStageElementDic[mi_SoulStoneSlot];

        for (int i = 0; i < soulGetStageEle.ItemGetInfo.Count; i++)
        {
            HeroGetStageCellInfo info = new HeroGetStageCellInfo();
            info.mi_Index = i;
            info.m_ItemGetInfo = soulGetStageEle.ItemGetInfo[i];
            info.mb_isSoulStoneStage = true;
            info.mi_SoulStoneSlot = mi_SoulStoneSlot;
            m_ReuseableScroller.Add(info);
        }

        if (m_ReuseableScroller.Count == 0)
        {
            mg_NotGetStage.SetActive(true);
        }
        else
        {
            m_ReuseableScroller.FocusIndex(0);
            mg_NotGetStage.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------
    // 버튼 관련
    //------------------------------------------------------------------------------------

    public void ClickClose()
    {
        // Same as HidePopup, so the return menu mark and the scroller are both reset.
        HidePopup();
    }
}
