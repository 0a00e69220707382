/*
 * Fills an info panel for a craftable reward. Setting finds the kind from the vnum with
 * TYPE_COMMON.FindType and shows its name, its type and how many the player holds. GoodsSetting
 * then reads the gem cost, gold cost and make time from the spell academy table. Avatar vnums map
 * to their hero by subtracting 2000.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MagicSocietyItemInfoPopup : MonoBehaviour {
	public ItemKindSetting m_Item ;
	public Text mt_ItemMakeTime ;
	public Text mt_ItemName ;
	public Text mt_ItemType ;
	public Text mt_ItemHaveCount ;
	public Text mt_Cash ;
	public Text mt_Gold ;
	private int mi_Cash ;
	private int mi_Gold ;


	private ItemElement m_ItemElement ;
	private SpellAcademyData m_SpellAcademyData ;
	private int mi_Vnum ;
	public void Setting(int Vnum)
	{
		// Non-positive vnums are ignored, except -2, which continues.
		if(Vnum <= 0 && Vnum != -2)
		{
			return ;
		}
		mi_Vnum = Vnum ;
		int count = 0 ;
		switch(TYPE_COMMON.FindType(Vnum))
		{
			case eItemKind.Hero:
			{
				mt_ItemType.gameObject.SetActive(false) ;
				mt_ItemName.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum].heroNameID) ;
				// For heroes the held count is the hero's soul stone tally, not a number of
				// heroes.
				count = EpicTales.s_Instance.baseObjDic[Vnum].m_iSoulStone ;
				break ;
			}
			case eItemKind.Avatar:
			{
				mt_ItemType.gameObject.SetActive(false) ;
				mt_ItemName.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum - 2000].heroNameID) ;
				count = EpicTales.s_Instance.baseObjDic[Vnum - 2000].m_iSoulStone ;
				break ;
			}
			case eItemKind.Item:
			{
				mt_ItemType.gameObject.SetActive(true) ;
				mt_ItemType.text = Translation.GetStr(156) ;
				mt_ItemName.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum].ItemNameID) ;
				if(EpicTales.s_Instance.itemInven.ContainsKey(mi_Vnum) == true)
				{
					count = EpicTales.s_Instance.itemInven[mi_Vnum].Count;
				}
				else
				{
					count = 0 ;
				}
				break ;
			}
			case eItemKind.Gem:
			{
				mt_ItemType.gameObject.SetActive(false) ;
				mt_ItemName.text = Translation.GetStr(10086) ;
				count = EpicTales.s_Instance.m_iGem ;
				break ;
			}
			case eItemKind.SoulStone:
			{
				mt_ItemType.gameObject.SetActive(true) ;
				mt_ItemType.text = Translation.GetStr(35) ;
				mt_ItemName.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[Vnum].SoulStoneNameID) ;
				// Shows how many of this soul stone are held.
				count = 0 ;
				// Each inventory entry with this vnum counts as one.
				foreach(ProtoSoulStone soulStone in EpicTales.s_Instance.soulStoneInven.Values)
				{
					if(soulStone.vnum == mi_Vnum)
					{
						count++ ;
					}
				}
				break ;
			}
		}
		m_Item.SetItem(Vnum, 1) ;
		
		// Translation 155 is a format template that receives the count.
		mt_ItemHaveCount.text = string.Format(Translation.GetStr(155), count) ;

		GoodsSetting(mi_Vnum) ;
	}
	private void GoodsSetting(int Vnum)
	{
		int Index = 0 ;
		switch(TYPE_COMMON.FindType(Vnum))
		{
			case eItemKind.Gem:
			{
				// Table indices are 1-based; gems always use the first row.
				Index = 1 ;
				break ;
			}
			case eItemKind.SoulStone:
			{
				Index = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[Vnum].Quality ;
				break ;
			}
			case eItemKind.Hero:
			{
				Index = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum].startGrade ;
				break ;
			}
			case eItemKind.Avatar:
			{
				// Avatars sit 6 rows after heroes of the same start grade: startGrade 3 gives
				// index 9, which reads list entry 8.
				Index = 6 + EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum - 2000].startGrade ;
				break ;
			}
			case eItemKind.Item:
			{
				Index = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum].ItemGrade ;
				break ;
			}
			// Other kinds set both prices to zero and return without touching the make-time text,
			// so that text keeps whatever it showed before.
			default:
			{
				mi_Cash = 0 ;
				mi_Gold = 0 ;
				mt_Cash.text = mi_Cash.ToString("n0") ;
				mt_Gold.text = mi_Gold.ToString("n0") ;
				return ;
			}
		}
		// Requires Index between 1 and the list length.
		SpellAcademyData sa = EpicTales.s_Instance.m_protoDataMgr.SpellAcademyDataElement.spellAcademyDataList[Index - 1] ;
		mi_Cash = sa.Gem ;
		mi_Gold = sa.Gold ;
		mt_ItemMakeTime.text = string.Format(Translation.GetStr(150), EpicTales.s_Instance.RemainTimeToString2((int)sa.Time)) ;

		mt_Cash.text = mi_Cash.ToString("n0") ;
		mt_Gold.text = mi_Gold.ToString("n0") ;
	}

	
}
