/*
 * Displays one summon reward slot. On start it plays a UI sound chosen by its first and last
 * flags. It draws the reward through the shared reward setup, then adjusts the frame, seed badge
 * and equip grade for the item kind. Pressing the slot shows a tooltip unless it was never filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummonResultItem : ToolTipButton
{
	public bool bFirstSound;
	public bool bLastSound;
	int mi_ItemIndex = 0;
	int mi_ItemCnt = 0;

	public Image mi_ItemIcon;
	public Image mi_ItemFrame;
	public Image mi_ItemStar;
	public Image mi_ItemSeed;
	public Image redIcon;

	public Text mt_ItemCnt;
	public Image mi_Amulet;

	public GameObject mg_LegendEquipGrade;
	public Text mt_LegendEquipGrade;

	void Start()
	{
		// bLastSound is checked first, so a slot flagged as both first and last plays only sound
		// 15.
		if (bLastSound)
		{
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(15);
		}
		else if (bFirstSound)
		{
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(14);
		}
	}

	public void ItemSetting(SvrRewardItem item)
	{
		mi_ItemIndex = item.Vnum;
		mi_ItemCnt = item.Cnt;

		// The seed badge and legend grade are reset before each setup so a reused slot does not
		// keep them from an earlier reward.
		mi_ItemSeed.gameObject.SetActive(false);
		if(mg_LegendEquipGrade != null)
		{
			mg_LegendEquipGrade.SetActive(false);
		}
		
		EpicTales.s_Instance.SetRewardSetting (mi_ItemIcon, mi_ItemFrame, null, mi_ItemStar, mt_ItemCnt, mi_ItemIndex, mi_ItemCnt, mi_Amulet);
		
		eItemKind item_type = TYPE_COMMON.FindType (mi_ItemIndex);
		
		switch (item_type)
		{
		case eItemKind.Hero:
			mi_ItemFrame.sprite = BundleResources.Load<Sprite> ("Texture/UI/CommonUI/HeroFrame_Awaken");
			break;
		case eItemKind.Avatar:
			mi_ItemFrame.sprite = BundleResources.Load<Sprite> ("Texture/UI/CommonUI/HeroFrame_Seed");
			mi_ItemSeed.gameObject.SetActive(true);
			break;
		case eItemKind.Item:
			if(mg_LegendEquipGrade != null)
			{
				// Only items whose EquipId exists in equipElementDic get the equip icon and grade.
				// The vnum must be in itemElementDic or the lookup throws.
				if(EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(EpicTales.s_Instance.m_protoDataMgr.itemElementDic[mi_ItemIndex].EquipId))
				{
					EquipElement elem = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[EpicTales.s_Instance.m_protoDataMgr.itemElementDic[mi_ItemIndex].EquipId];
					mi_ItemIcon.sprite = EpicTales.s_Instance.getEquipIcon(elem.EquipIcon);
					mg_LegendEquipGrade.SetActive(true);
					mt_LegendEquipGrade.text = elem.EquipGrade.ToString();
				}
			}
			break;
		}
		
		if (redIcon) {
			redIcon.gameObject.SetActive(EpicTales.s_Instance.CheckItemNeedHero(mi_ItemIndex));
		}
	}

	protected override void PrefareDownEvent()
	{
		if (mi_ItemIndex == 0)
		{
			isShowActive = false;
			return;
		}
		isShowActive = true;

		EpicTales.s_Instance.SetRewardToolTip(mi_ItemIndex, mi_ItemCnt);
	}
}
