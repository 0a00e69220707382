/*
 * A popup shows a summoned hero: a main entry looked up at the base id plus 2000 and a sub entry
 * for the BaseObj's own vnum, with race, battle type, class, position and skill icons. Sources for
 * obtaining the hero fill a ReuseableScroller with HeroGetStageCellInfo items. SettingPopup
 * records the calling menu and base hero id in m_SaveMenuInfo, and HidePopup resets the menu to
 * NONE and empties the scroller. PressSkill opens the skill info panel and Update closes it on any
 * left mouse release.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroSummonPopup : UIPopup
{
	public Image mi_HeroIcon;
	public Text mt_HeroName;
	
	public Image mi_Race;
	public Text mt_Race;
	
	public Image mi_BattlePos;
	public Text mt_BattlePos;
	
	public Image mi_Class;
	public Text mt_Class;

	public Text mt_HeroGetMsg;

	public Image mi_Position;
	public Text mt_Position;

	public Image mi_HeroIconSub;
	public Text mt_HeroNameSub;

	public ReuseableScroller m_ReuseableScroller;

	public Image[] mi_SkillFrame;
	public Image[] mi_SkillIcon;

	public GameObject mg_NotGetStage;

	public GameObject mg_SkillInfoPopup;
	public Text mt_SkillInfo;
	public Text mt_SkillRealInfo;
	
	private BaseObj m_BaseObj;
	private HeroElement m_HeroElement;

	private HeroElement m_RealHeroElement;

	public void HidePopup()
	{
		EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.NONE;
		this.m_ReuseableScroller.Clear();
		this.m_ReuseableScroller.ForceUpdate();

		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroSummonPopup);
	}
	
	public void SettingPopup(BaseObj bo)
	{
		EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroSelectCanvas;

		this.mg_SkillInfoPopup.SetActive(false);
		// Text 87 is formatted with the constant 5.
		this.mt_HeroGetMsg.text = string.Format(Translation.GetStr(87), 5);
		this.m_BaseObj = bo;

		// Stores the base id, e.g. vnum 2015 and vnum 15 both save 15.
		if (this.m_BaseObj.m_iVnum > 2000)
		{
			EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = this.m_BaseObj.m_iVnum - 2000;
		}
		else
		{
			EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = this.m_BaseObj.m_iVnum;
		}

		// This uses the saved base id, so a vnum already above 2000 still looks up the entry
		// at base id +2000.
		this.m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum + 2000];
		this.m_RealHeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[this.m_BaseObj.m_iVnum];
		
		SetInfo();
		GetHeroStageSetting();		
	}

	private void SetInfo()
	{
		this.mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_HeroElement.heroIcon);
		this.mt_HeroName.text = Translation.GetStr(m_HeroElement.heroNameID);

		this.mi_HeroIconSub.sprite = EpicTales.s_Instance.getHeroIcon(m_RealHeroElement.heroIcon);
		this.mt_HeroNameSub.text = Translation.GetStr(m_RealHeroElement.heroNameID);
		
		mi_Race.sprite = EpicTales.s_Instance.getHeroRaceIcon(m_BaseObj.m_eHeroRace);
		mt_Race.text = EpicTales.s_Instance.getRaceText(m_BaseObj.m_eHeroRace);
		
		mi_BattlePos.sprite = EpicTales.s_Instance.getHeroBattleTypeIcon(m_BaseObj.m_eBattleType);
		mt_BattlePos.text = EpicTales.s_Instance.getBattleType(m_BaseObj.m_eBattleType);
		
		mi_Class.sprite = EpicTales.s_Instance.getHeroPlaceClassIcon(m_BaseObj.m_eHeroClass);
		mt_Class.text = EpicTales.s_Instance.getClass(m_BaseObj.m_eHeroClass);
		
		mi_Position.sprite = EpicTales.s_Instance.getBattlePositionIcon(m_BaseObj.m_eBattlePosition);
		mt_Position.text = EpicTales.s_Instance.getBattlePosition(m_BaseObj.m_eBattlePosition); 

		// Skill i fills icon slot i with frame grade i+1. The loop stops after filling the last
		// icon slot, e.g. 4 slots and 6 skills fill slots 0 to 3. mi_SkillFrame must be at least
		// as long as the slots actually filled.
		for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.skillTableElementDic[m_BaseObj.m_iVnum].skillElement.Count; i++)
		{
			SkillElement se = EpicTales.s_Instance.m_protoDataMgr.skillTableElementDic[this.m_BaseObj.m_iVnum].skillElement[i];
			
			this.mi_SkillIcon[i].sprite = EpicTales.s_Instance.getSkillIcon(se.skillIcon);
			this.mi_SkillFrame[i].sprite = EpicTales.s_Instance.getSkillGradeFrameBG(i+1);
			
			if (this.mi_SkillIcon.Length <= i+1)
			{
				break;
			}
		}
	}

	private void GetHeroStageSetting()
	{
		m_ReuseableScroller.Clear();
		
		// Each cell info gets its list index and ItemGetInfo only, so mb_isSoulStoneStage stays
		// false and cells take the regular stage icon path.
		for (int i = 0; i < this.m_HeroElement.heroGetInfoList.Count; i++)
		{
			HeroGetStageCellInfo ghsci = new HeroGetStageCellInfo();
			ghsci.mi_Index = i;
			ghsci.m_ItemGetInfo = this.m_HeroElement.heroGetInfoList[i];
			
			m_ReuseableScroller.Add(ghsci);
		}

		// An empty source list shows mg_NotGetStage instead of focusing the first cell.
		if (this.m_ReuseableScroller.Count == 0)
		{
			this.mg_NotGetStage.SetActive(true);
		}
		else
		{
			this.mg_NotGetStage.SetActive(false);
			this.m_ReuseableScroller.FocusIndex(0);
		}
	}

	public void ClickClose()
	{
		this.HidePopup();
	}
	
	public void ClickHeroView()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroViewPopup);
		// Opens the hero view on the heroID plus 2000 entry, matching the main entry shown above.
		UIManager.s_Instance.m_HeroViewPopup.SettingPopup(this.m_BaseObj.heroElement.heroID + 2000, ViewType_e.Avatar);
	}

	private void Update()
	{
		// A mouse release anywhere hides the skill panel, so it stays visible only while the press
		// that opened it lasts.
		if (Input.GetMouseButtonUp(0) == true)
		{
			this.mg_SkillInfoPopup.SetActive(false);
		}
	}

	public void PressSkill(int index)
	{
		this.mg_SkillInfoPopup.SetActive(true);

		// index must be a valid position in the hero's skill list, or the indexer throws.
		SkillElement se = EpicTales.s_Instance.m_protoDataMgr.skillTableElementDic[this.m_BaseObj.m_iVnum].skillElement[index];
		
		string skillInfo = string.Format("<color=#00FF6C><size=28>{0}</size></color>\n\n{1}", 
		                                 Translation.GetStr(se.skillNameID), 
		                                 Translation.GetStr(se.skillDescriptID));

		// Both text components get the same formatted name and description.
		this.mt_SkillInfo.text = mt_SkillRealInfo.text = skillInfo;

		// The panel moves 105 units right per slot, e.g. index 2 gives x = -260.
		this.mg_SkillInfoPopup.transform.localPosition = new Vector3(-470 + (105 * index), 45, 0);
	}
}
