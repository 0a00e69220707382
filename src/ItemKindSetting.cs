/*
 * Fills one reward or item slot. SetItem stores the id and count and gets the kind from
 * TYPE_COMMON.FindType. setKind then hides every icon group and shows the one for that kind, with
 * sprites looked up by id in the proto data dictionaries. On press, PrefareDownEvent shows the
 * reward tooltip for the stored id and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemKindSetting : ToolTipButton
{
	public Text mt_ItemCount;

	//Item
	public Image mi_ItemIcon;

	//Gem
	public GameObject mg_Gem;

	//Hero
	public Image mi_HeroIcon;
	public Image mi_HeroFrame;
	public Image mi_HeroClass;
	public Image mi_HeroRace;
	public Text mt_HeroGrade;

	//Avatar
	public GameObject mg_Seed;

	//SoulStone
	public Image mi_SoulStoneIcon;
	public Image mi_SoulStoneFrame;
	public Image mi_SlotAmuletIcon;
	public Image mi_SoulStoneQuality;

	eItemKind m_Kind;
	int mi_Vnum;
	int mi_Count;


	public void SetItem(int Vnum, int Cnt = 1) 
	{
		mi_Vnum = Vnum;
		mi_Count = Cnt;

		m_Kind = TYPE_COMMON.FindType(Vnum);

		if (mi_HeroRace == null)
		{
			// Falls back to the child at Hero/Race when the field was not assigned.
			mi_HeroRace = transform.FindChild("Hero").FindChild("Race").GetComponent<Image>();
		}

		setKind();

	}
		

	void setKind ()
	{
		mi_ItemIcon.gameObject.SetActive(false);
		mi_HeroIcon.gameObject.SetActive(false);
		mi_SoulStoneIcon.gameObject.SetActive(false);
		if (mt_ItemCount != null)mt_ItemCount.gameObject.SetActive(false);

		// The count label shows only for counts above 1 and never for soul stones, whose count
		// picks the frame sprite instead.
		if(mi_Count>1&&m_Kind != eItemKind.SoulStone && mt_ItemCount != null)
		{
			mt_ItemCount.gameObject.SetActive(true);
			mt_ItemCount.text = string.Format("x{0}",mi_Count);
		}
		if (mg_Gem != null) mg_Gem.SetActive(false);

		switch(m_Kind)
		{
		case eItemKind.Item:
			{
				mi_ItemIcon.gameObject.SetActive(true);

				ItemElement temp = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[mi_Vnum];
				mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(temp.ItemIcon);
			}
			break;
		case eItemKind.Hero:
			{
				mi_HeroIcon.gameObject.SetActive(true);

				HeroElement heroElem = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mi_Vnum];

				mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(heroElem.heroIcon);
                mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(0);
				mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(heroElem.heroClass);
				mi_HeroRace.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroElem.heroRace);

				mg_Seed.SetActive(false);
				mt_HeroGrade.transform.parent.gameObject.SetActive(true);
				mt_HeroGrade.text = heroElem.startGrade.ToString();
			}
			break;
		// Uses the same icons as Hero, but hides the grade box and shows the seed marker.
		case eItemKind.Avatar:
			{
				mi_HeroIcon.gameObject.SetActive(true);

				HeroElement heroElem = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mi_Vnum];

				mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(heroElem.heroIcon);
                mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(0);
				mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(heroElem.heroClass);
				mi_HeroRace.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroElem.heroRace);

				mt_HeroGrade.transform.parent.gameObject.SetActive(false);
				mg_Seed.SetActive(true);
			}
			break;
		case eItemKind.SoulStone:
			{
				mi_SoulStoneIcon.gameObject.SetActive(true);

				SoulStoneElement ssElem = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[mi_Vnum];
				mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon (ssElem.SoulStoneIcon);
				mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame (mi_Count);
				mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon (ssElem.SoulStoneSlot);
				mi_SoulStoneQuality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(ssElem.Quality);
			}
			break;
		// Gems show only mg_Gem; no icon is filled.
		case eItemKind.Gem:
			{
				if (mg_Gem != null) mg_Gem.SetActive(true); 

			}
			break;
		}
	}

	public eItemKind getKind() { return m_Kind; }


	protected override void PrefareDownEvent()
	{
		// An id of 0 turns the tooltip off, so no reward lookup happens.
		if(mi_Vnum == 0)
		{
			isShowActive = false;
			return;

		}
		else
		{
			isShowActive = true;
			EpicTales.s_Instance.SetRewardToolTip(mi_Vnum, mi_Count);
		}
	}
}
