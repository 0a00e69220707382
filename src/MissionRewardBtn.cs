/*
 * Claim or go button on one row. SetButton stores the element and picks the sprite, label and
 * interactable state from the claimable test. Click either claims through
 * AchievementMenu.GetAchievementItem or, for a Daily row with nothing to claim, opens the menu for
 * its Vnum and closes the achievement menu. A Mission row with nothing to claim does nothing on
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionRewardBtn : MonoBehaviour
{
	public Image BtnBg;
	public Text BtnText;
	AchievementElement m_AchievementElement;
	/// <summary>
	/// ButtonSound on the same object; Awake fetches it and SetButton sets its interactable state.
	/// </summary>
	ButtonSound btn;
	void Awake ()
	{
		if(btn == null)
		{
			btn = this.GetComponent<ButtonSound>();
		}
	}
	void Start ()
	{
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Uses the same claimable test as SetButton and the menu's dot checks. With iValue 35 and
	/// GiveValue 10 the quotient is 3, so iRewardStep 2 claims and iRewardStep 3 falls through.
	/// </summary>
	public void Click()
	{
		//퀘스트나 데일리에 따라 선택
		if(m_AchievementElement.iValue/m_AchievementElement.GiveValue > m_AchievementElement.iRewardStep)
		{
			UIManager.s_Instance.m_AchievementMenu.GetAchievementItem(m_AchievementElement.Vnum);
			return;
		}
		
		if(m_AchievementElement.MissionType == AchievementType_E.Daily)
		{
			//일일퀘스트 이동 및 메세지
			EpicTales.s_Instance.m_SaveMenuInfo.Init();
			
			// m_SaveMenuInfo.Init runs first for every Daily row. Some cases set a kind, shop type
			// or button index before calling SettingMenu. A Vnum not listed opens nothing but
			// still closes the achievement menu.
			if(m_AchievementElement.Vnum == 51) //일반모험 소탕 50회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
				UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.CurrentAdventureNormal;
				UIManager.s_Instance.m_AdventureMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 52)//정예모험 소탕 50회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
				UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.CurrentAdventureElite;
				UIManager.s_Instance.m_AdventureMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 53)//시공의 틈 소탕 50회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
				UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 54)//아레나 1회 도전
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.ArenaMenu);
			}
			else if(m_AchievementElement.Vnum == 55)//영웅 성문 클리어 5회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);
				UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 56)//심원 1회 도전
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
				UIManager.s_Instance.m_AbyssMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 57)//스테미나 60 소모
			{
				//모든메뉴에서 사용
				UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
			}
			else if(m_AchievementElement.Vnum == 58)//운명의 룰렛 9회 참가
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
			}
			else if(m_AchievementElement.Vnum == 59)//소환/원정/토파즈
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
				UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Summon;
				UIManager.s_Instance.m_ShopMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 60)//용병상점 일퀘
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
				UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Shoes;
				UIManager.s_Instance.m_ShopMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 61)//상점(골드상점) 일퀘
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
				UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Gold;
				UIManager.s_Instance.m_ShopMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 62)//성지의 전투 클리어 50회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.AllianceMenu);
				UIManager.s_Instance.m_AllianceMenu.SettingMenu();
			}
			else if(m_AchievementElement.Vnum == 63)//낙원 채굴 3회
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
				UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
				UIManager.s_Instance.m_ProductionMenuManager.ClickMine();
			}
			else if(m_AchievementElement.Vnum == 64)//협동 1회 참가
			{
				UIManager.s_Instance.ShowMenu(MENUNAME_E.CooperativeMenu);
				UIManager.s_Instance.m_CooperativeMenu.currentBtnNum = 0;
				UIManager.s_Instance.m_CooperativeMenu.SettingMenu();
			}
			
			UIManager.s_Instance.DelAchievementMenu();
		}
	}
	
	public void SetButton(AchievementElement mi)
	{
		m_AchievementElement = mi;
		// Mission rows keep the same label in both cases: claimable ones get the green, clickable
		// look, and others get the complete background and are disabled.
		if(m_AchievementElement.MissionType == AchievementType_E.Mission)
		{
			if(mi.iValue/mi.GiveValue > mi.iRewardStep)
			{
				BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/LineBtn_B_Green");
				BtnText.text = Translation.GetStr(6058);
				btn.interactable = true;
			}
			else
			{
				BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/MissionComplete_Bg");
				BtnText.text = Translation.GetStr(6058);
				btn.interactable = false;
			}
		}
		else
		{
			//보상 가능
			if(mi.iValue/mi.GiveValue > mi.iRewardStep)
			{
				BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/LineBtn_B_Green");
				BtnText.text = Translation.GetStr(6058);
				btn.interactable = true;
			}
			else
			{
				//진행전, 계산 중이면 값이 변한다.
				BtnText.text = Translation.GetStr(6059);
				// Daily rows with nothing to claim: Vnum 65 and 50 are disabled, and the rest stay
				// clickable so Click can navigate.
				if(mi.Vnum == 65 || mi.Vnum == 50)
				{
					BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/MissionComplete_Bg");
					btn.interactable = false;
				}
				else
				{
					BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/LineBtn_B_Bronze");
					btn.interactable = true;
				}
			}

			// This runs after the branches above and overrides them, so a Daily row with
			// iRewardStep above 0 is always shown complete and disabled.
			if(mi.iRewardStep > 0)
			{
				BtnBg.sprite = BundleResources.Load<Sprite>("Texture/UI/BtnUI/MissionComplete_Bg");
				BtnText.text = Translation.GetStr(6060);
				btn.interactable = false;
			}
		}
	}
}
