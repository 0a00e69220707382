/*
 * Shows one row of up to six production items in the magic society popup, filled from a
 * MakeItemCellInfo by OnVisible or SettingCell. SettingCell copies the row state, then shows
 * either the level badge or, for rows with alpha below 1, a lock. It then runs ItemSetting to set
 * each item's icon, usability fade, lamp and event trigger. Each item maps to a global slot
 * number, mi_Index * 6 + position, which the popup and the production data use. ClickItem and
 * PressInfo report taps back to the magic society popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MakeItemCell : MonoBehaviour
{
    public int mi_CellIndex;

    public Image mi_LvBg;
    public Text mt_Level;

    public ItemKindSetting[] m_Items;
    public GameObject[] mg_Select;
    public GameObject[] mg_Lamp;
    public CanvasGroup[] m_ItemCanvasGroup;

    public CanvasGroup m_CanvasGroup;

    public GameObject mg_Lock;
    public Text mt_NeedLevel;

    int mi_SelectItemIndex;
    int mi_Index;
    int mi_Level;
    float mf_Alpha;
    ProductionSpellElement m_ProductionSpellElement;
    int mi_MakeVnum;
    bool mb_EventTriggerState;

    /// <summary>
    /// One cached EventTrigger per item position, fetched on first use; the six entries match the
    /// six slots per row.
    /// </summary>
    EventTrigger[] m_EventTrigger = new EventTrigger[6];

    public void OnVisible(MakeItemCellInfo info)
    {
        SettingCell(info);
    }

    public void SettingCell(MakeItemCellInfo Info)
    {
        m_ProductionSpellElement = Info.m_ProductionSpellElement;

        mi_CellIndex = Info.mi_Index;
        mi_Index = Info.mi_Index;
        mi_Level = Info.mi_Level;
        mf_Alpha = Info.mf_Alpha;
        mi_MakeVnum = Info.mi_MakeVnum;

        mi_LvBg.sprite = EpicTales.s_Instance.getProductionSpellLvBG(mi_Index);
        mt_Level.gameObject.SetActive(true);
        mt_Level.text = string.Format("Lv.{0}", mi_Level);

        mi_SelectItemIndex = Info.mi_ItemSelectIndex;
        mb_EventTriggerState = Info.mb_EventTrigger;
        m_CanvasGroup.alpha = mf_Alpha;
        // A row drawn with alpha below 1 is locked: it ignores taps and shows its level in a color
        // tinted by the alpha. For example, alpha 0.5 passes 255, 127.5, 127.5 to
        // getRGB255ValueChange.
        if (mf_Alpha < 1f)
        {
            m_CanvasGroup.blocksRaycasts = false;
            mt_Level.gameObject.SetActive(false);
            mg_Lock.SetActive(true);
            mt_NeedLevel.text = string.Format("Lv.{0}", mi_Level);
            mt_NeedLevel.color = UIManager.s_Instance.getRGB255ValueChange(new Vector3(255, 255 * mf_Alpha, 255 * mf_Alpha));
        }
        else
        {
            m_CanvasGroup.blocksRaycasts = true;
            mg_Lock.SetActive(false);
        }

        ItemSetting();

        // This loop runs after ItemSetting, so for positions covered by m_Items the saved
        // selection index decides the final selection marks, overriding the marks ItemSetting set
        // from mi_MakeVnum.
        for(int i = 0; i < m_Items.Length; i++)
        {
            if (mi_SelectItemIndex == i)
            {
                mg_Select[i].SetActive(true);
            }
            else
            {
                mg_Select[i].SetActive(false);
            }
        }
    }

    void ItemSetting()
    {
        for(int i = 0; i < m_ProductionSpellElement.productionSpellDataList.Count; i++)
        {
            // The item currently being made tells the popup its global slot; for example, row 2,
            // position 3 gives slot 15.
            if(m_ProductionSpellElement.productionSpellDataList[i] == EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum)
                UIManager.s_Instance.m_MagicsocietyPopup.SetNowMakeSlot((mi_Index * 6) + i);

            m_Items[i].SetItem(m_ProductionSpellElement.productionSpellDataList[i], 1);
            if(m_EventTrigger[i] == null)
                m_EventTrigger[i] = m_Items[i].GetComponent<EventTrigger>();
            m_EventTrigger[i].enabled = mb_EventTriggerState;

            // Items the production state marks unusable are drawn at half alpha, and ClickItem
            // reads that alpha to ignore them.
            if (EpicTales.s_Instance.m_ProductionMagicSociety.IsUseMakeItem((mi_Index * 6) + i))
                m_ItemCanvasGroup[i].alpha = 1f;
            else
                m_ItemCanvasGroup[i].alpha = 0.5f;

            // Only positive ids get a lamp, which is lit when CheckItemNeedHero returns true.
            if(m_ProductionSpellElement.productionSpellDataList[i] > 0)
                mg_Lamp[i].SetActive(EpicTales.s_Instance.CheckItemNeedHero(m_ProductionSpellElement.productionSpellDataList[i]));
            else
                mg_Lamp[i].SetActive(false);

            if (m_ProductionSpellElement.productionSpellDataList[i] == mi_MakeVnum)
                mg_Select[i].SetActive(true);
            else
                mg_Select[i].SetActive(false);
        }
    }

    public void PressInfo(int Index)
    {
        if(UIManager.s_Instance.m_MagicsocietyPopup.mb_isMaking)
        {
            UIManager.s_Instance.m_MagicsocietyPopup.ShowItemInfo(m_ProductionSpellElement.productionSpellDataList[Index], m_Items[Index].transform.position);
            return;
        }
    }

    public void ClickItem(int Index)
    {
        // Alpha 0.5 or less marks an unusable item, and nothing can be picked while something is
        // being made.
        if(m_ItemCanvasGroup[Index].alpha <= 0.5f)
            return;

        if(UIManager.s_Instance.m_MagicsocietyPopup.mb_isMaking)
            return;

        mi_SelectItemIndex = Index;
        UIManager.s_Instance.m_MagicsocietyPopup.SelectItem(mi_Index, mi_SelectItemIndex, m_ProductionSpellElement.productionSpellDataList[mi_SelectItemIndex], (mi_Index * 6) + Index);

        for (int i = 0; i < m_Items.Length; i++)
        {
            if (mi_SelectItemIndex == i)
            {
                mg_Select[i].SetActive(true);
            }
            else
            {
                mg_Select[i].SetActive(false);
            }
        }
    }
}
