/*
 * Scroll cell for one soul stone. OnVisible fills its amulet slot icon, stone icon, grade frame,
 * quality icon and reinforce count from the ProtoSoulStone in the cell info. Click hands that
 * stone to the hero place menu's solidarity panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStoneCell : MonoBehaviour
{
    public Image mi_Icon;

    /// <summary>
    /// 희귀도 프레임 교체
    /// </summary>
    public Image mi_Frame;

    public Image mi_Quality;

    public Text mt_Reinforce;

    public Image mi_SlotAmuletIcon;

    int mi_Index;
    ProtoSoulStone m_ProtoSoulStone;
    SoulStoneElement m_SoulStoneElement;

    public void OnVisible( SoulStoneCellInfo info)
    {
        SettingCell(info);
    }

    void SettingCell(SoulStoneCellInfo info)
    {
        mi_Index = info.mi_Index;
        m_ProtoSoulStone = info.m_ProtoSoulStone;

        
        mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);
        mi_Icon.sprite = EpicTales.s_Instance.getSoulStoneIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
        mi_Frame.sprite = EpicTales.s_Instance.getSoulStoneFrame( m_ProtoSoulStone.grade);

        // Hidden first and shown only when the count is above 0, so refilling a cell never leaves
        // an old count visible.
        mt_Reinforce.gameObject.SetActive(false);
        if (m_ProtoSoulStone.totalReinforce > 0)
        {
            mt_Reinforce.gameObject.SetActive(true);
            mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
        }

        mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_ProtoSoulStone.soulStoneElement.Quality);


        m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[m_ProtoSoulStone.vnum];
    }
    
    public void Click()
    {
        // Stored before the popup is shown so the popup can read which stone was chosen.
        UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectInvenSoulStone = m_ProtoSoulStone;
        UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().ShowSoulStonePopup(SoulStonePopup_E.SoulStoneInvenPopup);
    }
}
