/*
 * Fills an unequip confirmation for a soul stone with its icon, frame, quality, reinforce level,
 * slot icon and gold cost, all taken from proto tables. On confirm, it passes the action to the
 * hero place solidarity view and then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStoneEquipOutPopup : UIPopup {

	public Image mi_Icon;
	public Image mi_Frame;
	public Image mi_Quality;
	public Text mt_Reinforce;

	public Text mt_NeedGoodsCount;
	public Image mi_SlotAmuletIcon; 
	bool mb_SendEquipOut = false;

	BaseObj m_MonsterBaseObj;
	BaseObj m_BaseObj;

	HeroElement m_MonsterElement;

	ProtoSoulStone m_ProtoSoulStone;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.SoulStoneEquipOutPopup);
	}

	int mi_SelectSlotIndex;
	SoulStoneElement m_SoulStoneElement;
	public void SettingPopup(BaseObj bo, int SelectSlotIndex, ProtoSoulStone soulstone)
	{
		m_BaseObj = bo;
		m_ProtoSoulStone = soulstone;
		mi_SelectSlotIndex = SelectSlotIndex;

		mi_Icon.sprite = EpicTales.s_Instance.getSoulStoneIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
		mi_Frame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProtoSoulStone.grade);
		mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_ProtoSoulStone.soulStoneElement.Quality);

		// The label is hidden first so a reused popup does not keep the value from an earlier
		// stone. It is shown again only when totalReinforce is above zero.
		mt_Reinforce.gameObject.SetActive(false);

		if(m_ProtoSoulStone.totalReinforce > 0)
		{
			mt_Reinforce.gameObject.SetActive(true);
			mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
		}

		// The gold cost is found by the stone's quality key and then indexed by its grade in
		// GoldList. A missing quality or an out-of-range grade throws.
		mt_NeedGoodsCount.text = EpicTales.s_Instance.m_protoDataMgr.soulStoneClearGoldElementDic[m_ProtoSoulStone.soulStoneElement.Quality].GoldList[m_ProtoSoulStone.grade].ToString();
		m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[m_ProtoSoulStone.vnum];
		mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);
	}

	public void ClickCancel()
	{
		HidePopup();
	}

	public void ClickSoulStoneEquipOut()
	{
		UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().ClickSoulStoneEquipOut();
		HidePopup();
	}
}
