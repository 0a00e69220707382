/*
 * A list cell describes one way to obtain a hero and, when tapped, sends the player there.
 * SettingCell reads the ItemGetInfo from a HeroGetStageCellInfo and resets the optional visuals.
 * For a stage source it derives a map number from the target stage, looks up the stage, and shows
 * its name, an act icon or a soul stone slot, plus mg_Alram when the stage is not cleared. Any
 * other source gets a fixed translated name and an icon from msp_Icons. ClickGoStage reuses
 * m_ItemGetInfo, mi_MapNum and m_StageElement stored by SettingCell, so SettingCell must run
 * before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroGetStageCell : MonoBehaviour
{
	public int mi_Index;
	
	public Image mi_StageIcon;
	public Text mt_StageName;

	public Image mi_SoulStoneSlot;
	public Image mi_SoulStoneIcon;

	/// <summary>
	/// Indexed by StageType minus 2 for every non-stage source, so element 0 belongs to StageType
	/// value 2.
	/// </summary>
	public Sprite[] msp_Icons;

	public GameObject mg_Alram;
	
	private ItemGetInfo m_ItemGetInfo;
	
	/// <summary>
	/// Set only for stage sources; ClickGoStage and the clear check read its StageNum.
	/// </summary>
	private StageElement m_StageElement;
	
	private int mi_MapNum;

	private MENUNAME_E m_RootMenu;
	
	/// <summary>
	/// Delegates to SettingCell with the same info.
	/// </summary>
	public void OnVisible(HeroGetStageCellInfo info)
	{
		SettingCell(info);
	}

	public void SettingCell(HeroGetStageCellInfo info)
	{
		this.m_ItemGetInfo = info.m_ItemGetInfo;

		string mapNumText = string.Empty;

		// Everything optional is hidden first, so a cell that is set again shows only what the new
		// info turns on.
		if (this.mg_Alram != null)
		{
			this.mg_Alram.SetActive(false);
		}

		this.mi_SoulStoneIcon.gameObject.SetActive(false);
		this.mi_StageIcon.gameObject.SetActive(false);
		this.mi_SoulStoneSlot.gameObject.SetActive(false);

		// StageType is cast to eGetHeroType here, so the two enums are matched by their numeric
		// values; a value with no case leaves the name text unchanged but still gets an icon
		// below.
		switch((eGetHeroType) this.m_ItemGetInfo.StageType)
		{
		case eGetHeroType.Stage:
			// Takes the first four decimal digits of TargetStage as the map number, e.g. 100412
			// becomes "1004" and mi_MapNum 1004. TargetStage needs at least four digits, otherwise
			// the string indexer throws.
			for (int i = 0; i<4; i++)
			{
				mapNumText += this.m_ItemGetInfo.TargetStage.ToString()[i];
			}
			
			this.mi_MapNum = int.Parse(mapNumText);
			
			// The dictionary indexer throws KeyNotFoundException if the derived map number has no
			// adventure entry.
			AdventureElement AE = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[this.mi_MapNum];
	
			this.m_StageElement = AE.GetStageElement(this.m_ItemGetInfo.TargetStage);
			
			if (this.m_StageElement != null)
			{
				this.mt_StageName.text = Translation.GetStr(m_StageElement.StageNameID);
			}
			else
			{
				this.mt_StageName.text = "StageElement Null";
			}
			
			// Regular stages show the act icon for the map; soul stone stages instead show the
			// slot sprite and an icon for the affiliation of the adventure's soul stone item.
			if (info.mb_isSoulStoneStage == false)
			{
				this.mi_StageIcon.gameObject.SetActive(true);
				this.mi_StageIcon.sprite = EpicTales.s_Instance.getActIcon(this.mi_MapNum);
			}
			else
			{
				this.mi_SoulStoneIcon.gameObject.SetActive(true);
				this.mi_SoulStoneSlot.gameObject.SetActive(true);
				
				ItemElement ie = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[AE.SoulStoneItemVnum];

				this.mi_SoulStoneSlot.sprite = EpicTales.s_Instance.getAmuletIcon(info.mi_SoulStoneSlot);
				this.mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(ie.Affiliation);
			}
			
			if (this.mg_Alram != null)
			{
				// mg_Alram is turned on when GetAdventureClear for this map and stage number casts
				// to 0, and off otherwise.
				if ((int)EpicTales.s_Instance.GetAdventureClear(this.mi_MapNum, this.m_StageElement.StageNum) == 0)
				{
					this.mg_Alram.SetActive(true);
				}
				else
				{
					this.mg_Alram.SetActive(false);
				}
			}
			// Returning here skips the shared icon step at the end, which stage sources replace
			// with their own icons.
			return;
		case eGetHeroType.Mine:
			this.mt_StageName.text = Translation.GetStr(159);
			break;
		case eGetHeroType.ExchangeTrophy:
			this.mt_StageName.text = Translation.GetStr(265);
			break;
		case eGetHeroType.ExchangeHeroBattle:
			this.mt_StageName.text = Translation.GetStr(266);
			break;
		case eGetHeroType.ExchangeGuild:
			this.mt_StageName.text = Translation.GetStr(267);
			break;
		case eGetHeroType.ExchangeAbyss:
			this.mt_StageName.text = Translation.GetStr(268);
			break;
		case eGetHeroType.ExchangeHeroStory:
			this.mt_StageName.text = Translation.GetStr(269);
			break;
		case eGetHeroType.Shop:
			this.mt_StageName.text = Translation.GetStr(3);
			break;
		case eGetHeroType.Port:
			this.mt_StageName.text = Translation.GetStr(170);
			break;
		case eGetHeroType.MagicSociety:
			this.mt_StageName.text = Translation.GetStr(146);
			break;
		}

		this.mi_StageIcon.gameObject.SetActive(true);
		// Example: StageType value 3 selects msp_Icons[1]. StageType must be at least 2 and within
		// the array's length.
		this.mi_StageIcon.sprite = this.msp_Icons[(int)this.m_ItemGetInfo.StageType - 2];
	}
	
	/// <summary>
	/// Stage sources open the stage directly. Other sources first require a normal adventure stage
	/// to be cleared, showing a formatted notice and returning if it is not. A second dispatch on
	/// StageType then opens the matching menu.
	/// </summary>
	public void ClickGoStage()
	{
		switch((eGetHeroType) this.m_ItemGetInfo.StageType)
		{
		case eGetHeroType.Stage:
			// If UIManager cannot open the stage, a notice with text 183 is shown instead; in both
			// cases the method returns here.
			if (UIManager.s_Instance.CallStageByNumber(this.mi_MapNum, this.m_StageElement.StageNum) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(183));
			}
			return;
		case eGetHeroType.Mine:
			// The notice's two numbers mirror the required ids, e.g. map 1004 with stage 100412 is
			// reported as 4 and 12.
			if (EpicTales.s_Instance.GetNormalAdventureClear(1004, 100412) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 4, 12));				
				return;
			}
			break;
		case eGetHeroType.ExchangeTrophy:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));		
				return;
			}
			break;
		case eGetHeroType.ExchangeHeroBattle:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));		
				return;
			}
			break;
		case eGetHeroType.ExchangeGuild:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));		
				return;
			}
			break;
		case eGetHeroType.ExchangeAbyss:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));		
				return;
			}
			break;
		case eGetHeroType.ExchangeHeroStory:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));		
				return;
			}
			break;
		// Shop sources have no clear requirement and go straight to the menu dispatch.
		case eGetHeroType.Shop:
			break;
		case eGetHeroType.Port:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1005, 100512) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 5, 12));		
				return;
			}
			break;
		case eGetHeroType.MagicSociety:
			if (EpicTales.s_Instance.GetNormalAdventureClear(1003, 100310) == false)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 3, 10));		
				return;
			}
			break;
		}

		// These checks compare the same StageType against eStageType members, again matching by
		// numeric value. The first three open a ProductionMenu tab and the fourth opens shop 0.
		if (this.m_ItemGetInfo.StageType == eStageType.Dungeon)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
			UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
			UIManager.s_Instance.m_ProductionMenuManager.ClickMine();
		}
		else if (this.m_ItemGetInfo.StageType == eStageType.BossRaid)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
			UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
			UIManager.s_Instance.m_ProductionMenuManager.ClickPort();
		}
		else if (this.m_ItemGetInfo.StageType == eStageType.Stage)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
			UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
			UIManager.s_Instance.m_ProductionMenuManager.ClickMagicSociety();
		}
		else if (this.m_ItemGetInfo.StageType == eStageType.HuntingIsland)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
			UIManager.s_Instance.m_ShopMenu.SettingMenu();
			UIManager.s_Instance.m_ShopMenu.ChangeShop(0);
		}
		else
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
			// Every remaining value opens the coin exchange list at index StageType minus 3, e.g.
			// value 5 opens list 2.
			UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList((int)this.m_ItemGetInfo.StageType-3);
		}
	}
}

/// <summary>
/// Carries the data for one HeroGetStageCell. SettingCell reads m_ItemGetInfo, mb_isSoulStoneStage
/// and mi_SoulStoneSlot.
/// </summary>
public class HeroGetStageCellInfo
{
	public int mi_Index;
	public ItemGetInfo m_ItemGetInfo;
	public bool mb_isSoulStoneStage;
	public int mi_SoulStoneSlot;
	public SoulStoneSet_E m_SoulStoneSet;
	
	public HeroGetStageCellInfo() {}
}
