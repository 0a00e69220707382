/*
 * Popup that swaps a hero's ring equipment for a legend equipment item. SettingPopup shows the
 * item's equipment beside the given ProtoEquip and takes the hero vnum from that equipment's
 * EquipUseHero. ClickChange sends the change once at a time. On success the consumed item is
 * removed, the reward is added, and the hero's ring slot is rewritten in place. The hero menus are
 * then refreshed.
 */
using UnityEngine;
using System.Collections;
using Locus.NetMessage;
using UnityEngine.UI;

public class LegendEquipChangePopup : UIPopup 
{
    public LegendEquipInfo m_NowEquipInfo;
    public LegendEquipInfo m_ChangeEquipInfo;

    public Image mi_RewardIcon;
    public Text mt_RewardCount;

    /// <summary>
    /// Busy flag that stops a second request while one is in flight. The end of the coroutine
    /// clears it on every path.
    /// </summary>
    bool mb_EquipChange;

    int mi_HeroVnum;
    ItemElement m_TargetItem;
    EquipElement m_TargetEquip;
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.LegendEquipChangePopup);
    }

    public void SettingPopup(ItemElement NowItem, ProtoEquip ChangeEquip)
    {
        mi_HeroVnum = ChangeEquip.equipElement.EquipUseHero;
        m_TargetItem = NowItem;
        // The item's EquipId is looked up in the equipment dictionary to get the equipment shown
        // on the left.
        m_TargetEquip = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_TargetItem.EquipId];

        m_NowEquipInfo.SettingInfo(m_TargetEquip);
        m_ChangeEquipInfo.SettingInfo(ChangeEquip);

        mi_RewardIcon.gameObject.SetActive(false);


    }

    public void ClickChange()
    {
        if (mb_EquipChange)
        {
            return;
        }

        mb_EquipChange = true;
        StartCoroutine("coSendChange");
    }

    IEnumerator coSendChange()
    {
        Response<int, int, SvrRewardItem> response = NetworkMgr.GameServer.SendOPREncrypted<int, int, SvrRewardItem>("sendHeroLegendEquipChange",
        (short)mi_HeroVnum, m_TargetItem.ItemId
        );
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            // Result1 is the item removed from the inventory, with a quantity of 1, and Result3 is
            // a reward added to it.
            EpicTales.s_Instance.DelInvenItem(response.Result1, 1);
            EpicTales.s_Instance.AddRewardItemToInven(response.Result3, false);

            BaseObj Hero =  EpicTales.s_Instance.baseObjDic[mi_HeroVnum];
            EquipElement TargetEquip = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[response.Result2];
            // The existing ring ProtoEquip object is changed in place. Its equipment and vnum
            // become Result2, and its exp and upgrade are reset to 0.
            ProtoEquip pe = Hero.equipSlot[(int)eEquipSlotType.Ring];

            pe.equipElement = TargetEquip;
            pe.Vnum = TargetEquip.EquipId;
            pe.equipExp = 0;
            pe.totalUpgrade = 0;
            
            // Refreshes the hero place menu, then opens the hero equip menu focused on the ring
            // slot.
            UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(true, 0);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
            UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(Hero, (int)eEquipSlotType.Ring);           

            HidePopup();
            mb_EquipChange = true;
        }
        else if (response.ReturnCode == 55)   //이건 임시로 쓴다
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting("장비 장착에 실패 하였습니다.");
        }
        else if (response.ReturnCode == 65)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting("존재 하지 않는 장비 입니다.");
        }      
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
        mb_EquipChange = false;
    }
}
