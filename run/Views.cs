// The start, the engine's part: the one table of views, what a prefab or scene file would hold beyond the blank
// placeholders (Placeholders) and the script of a prefab's own name (Prefabs). No art: pictures, clips and sounds
// stay blank. Read by the prefab and scene builders; one entry a line, keyed by
//   "Name"         a prefab, by the last part of the path the game loads it by (or that a field below names)
//   "Class.field"  a serialized field of a script (the class that declares it)
// and holding a View, written with the helpers below or as new View { ... }:
//   Of(typeof(A), ...)   the scripts on the object (a prefab: in place of the script of its own name)
//   Prefab("Name")       a field that points at a prefab: the prefab of that name, built once as if loaded
//   Slots(n)             an array or list field of n elements, each a blank placeholder (Items: a view for each)
//   FilledByGame         a field that the game fills itself when it is empty: it stays empty
//   Children             named children ("A/B": B under A) that the code looks up, each a view (null: a blank object)
//   Fields               views of the fields of the object's scripts that differ from the table's "Class.field"
//   Values               plain values of the object's scripts' fields (numbers, flags, enums), by field name
using System;
using System.Collections.Generic;

namespace Run
{
	sealed class View
	{
		public Type[] Scripts;
		public string PrefabName;
		public View[] Items;
		public bool Empty;
		public Dictionary<string, View> Children;
		public Dictionary<string, View> Fields;
		public Dictionary<string, object> Values;

		public static View Of(params Type[] scripts)
		{
			return new View { Scripts = scripts };
		}

		public static View Prefab(string name)
		{
			return new View { PrefabName = name };
		}

		public static View Slots(int count)
		{
			return new View { Items = new View[count] };
		}

		public static readonly View FilledByGame = new View { Empty = true };
	}

	static class Views
	{
		public static View Get(string key)
		{
			View view;
			return key != null && s_Table.TryGetValue(key, out view) ? view : null;
		}

		static readonly Dictionary<string, View> s_Table = new Dictionary<string, View>
		{
			// prefabs whose script has another name
			{ "TranslationPrefab", View.Of(typeof(Translation)) },
			// made once by the first TopSingleTone and kept: the game's network and push managers are on it, and a
			// new lord's first battle is the tutorial
			{ "EpicTales", new View { Scripts = new Type[] { typeof(EpicTales), typeof(NetworkMgr), typeof(GCMManager) },
				Values = new Dictionary<string, object> { { "stageInfo", new StageInfo { stageType = eStageType.tutorial } } } } },
			{ "BannerPopup", View.Of(typeof(BannerPopupMgr)) },
			{ "ChattingCanvas", View.Of(typeof(ChatCanvas)) },
			{ "MainMenuCanvas", View.Of(typeof(MainMenuManager), typeof(MainMenuCharManager), typeof(MainMenuScrollManager), typeof(NpcInfoManager)) },
			{ "MainMenuBtnCanvas", View.Of(typeof(MainMenuBtnManager), typeof(MainUserInfo)) },
			{ "MainMenuLowBtnCanvas", View.Of(typeof(MainMenuLowBtnManager)) },
			{ "GoodsCanvas", View.Of(typeof(GoodsCanvas), typeof(GoodsBtnControlManager)) },
			{ "HeroPlaceMenu", View.Of(typeof(HeroPlaceMenuManager)) },
			{ "HeroStorySecondStepMenu", View.Of(typeof(HeroStorySecondStep)) },
			{ "HeroStoryFirstStepMenu", View.Of(typeof(HeroStoryFirstStep)) },
			{ "ItemInfo", View.Of(typeof(SubInfoTooltip)) },
			{ "GMMenuPopup", View.Of(typeof(GMMenu)) },
			{ "ProductionMenu", View.Of(typeof(ProductionMenuManager)) },
			{ "FusionMenu", View.Of(typeof(FusionMenuManager)) },
			{ "GoldenIslandSoloLeagueMenu", View.Of(typeof(GoldenIslandMenu)) },
			{ "GoldenIslandGuildLeagueMenu", View.Of(typeof(GoldenIslandMenu)) },
			{ "UseFoodHeroPopup", View.Of(typeof(InventoryUseFoodHeroPopup)) },
			{ "MagicSocietyMakeNowPopup", View.Of(typeof(MagicSocityMakeNowPopup)) },
			{ "MagicSocietyMakeCancelPopup", View.Of(typeof(MagicSocityMakeCancelPopup)) },
			{ "PortExChangePopup", View.Of(typeof(PortExchangePopup)) },
			{ "PortItemBuyAskPopup", View.Of(typeof(PortItemBuyPopup)) },
			{ "HeroEquipGardeUpAskPopup", View.Of(typeof(HeroEquipGradeUpAskPopup)) },
			{ "SelectSuporterPopup", View.Of(typeof(NineUnitSupporterSelectPopup)) },
			{ "RepeatPopup", View.Of(typeof(RepeatSetPopup)) },
			{ "ItemKindSet", View.Of(typeof(ItemKindSetting)) },
			{ "TutoTargeting", View.Of(typeof(TutorialTarget)) },
			// effects: the script the game takes from the copy
			{ "ShopSummonEff00", View.Of(typeof(AnimationSummonEffect)) },
			{ "ShopSummonEff01", View.Of(typeof(AnimationSummonEffect)) },
			{ "ShopSummonEff03", View.Of(typeof(AnimationSummonEffect)) },
			{ "ShopSummonEff02", View.Of(typeof(Animation_Play_Effect)) },
			{ "GradeUpEff", View.Of(typeof(Animation_Play_Effect)) },
			{ "ReincarnationEff", View.Of(typeof(Animation_Play_Effect)) },
			{ "FusionMenuEff", View.Of(typeof(FusionMenuEff)) },
			{ "EquipComposeEff", View.Of(typeof(EquipComposeEff)) },
			{ "MineSubPopupCanvas", View.Of(typeof(MineSubPopupCanvas)) },

			// prefabs that a field points at
			{ "EpicTales.WorldMapMenu", View.Prefab("WorldMapMenu") },
			{ "EpicTales.HeroPlaceMenu", View.Prefab("HeroPlaceMenu") },
			{ "EpicTales.HeroEquipMenu", View.Prefab("HeroEquipMenu") },
			{ "EpicTales.HeroStorySecondStepMenu", View.Prefab("HeroStorySecondStepMenu") },
			{ "EpicTales.nineUnitSelectPopup", View.Prefab("NineUnitSelectPopup") },
			{ "EpicTales.ItemInfo", View.Prefab("ItemInfo") },
			{ "PackageMenu.packageCell", View.Prefab("PackageCell") },
			{ "FusionMenuManager.mg_FusionMenuEffPrefab", View.Prefab("FusionMenuEff") },
			{ "UIManager.mg_EquipComposeEffPrefab", View.Prefab("EquipComposeEff") },
			{ "MinePopup.mg_SubPopupCanvasPrefab", View.Prefab("MineSubPopupCanvas") },

			// slots the code indexes by number
			{ "ConnectWarningPopup.mg_Btns", View.Slots(3) },

			// fields that the game fills itself (loading a prefab) when they are empty
			{ "EpicTales.chatCanvas", View.FilledByGame },
			{ "EpicTales.m_BannerPopupMgr", View.FilledByGame },
			{ "UIManager.m_HeroPlaceRaceInfoPopup", View.FilledByGame },
			{ "BattleMgr.repeatPopup", View.FilledByGame },
			{ "OptionPopup.gmMenuPopup", View.FilledByGame },
			{ "OptionPopup.optionChoosePopup", View.FilledByGame },
			{ "OptionPopup.withdrawalPopup", View.FilledByGame },
			{ "OptionPopup.changeLoginPopup", View.FilledByGame },
			{ "OptionPopup.couponPopup", View.FilledByGame },
			{ "CooperativeMenu.cooperativeMemberMenu", View.FilledByGame },
			{ "CooperativeMenu.recruitmentMenu", View.FilledByGame },
			{ "CooperativeMenu.friendShopMenu", View.FilledByGame },
			{ "CooperativeMenu.friendInviteMenu", View.FilledByGame },
			{ "CooperativeMenu.kakaoFriendMenu", View.FilledByGame },
			{ "CooperativeMenu.kakaoFriendInviteMenu", View.FilledByGame },
			{ "AllianceMenu.allianceListMenu", View.FilledByGame },
			{ "AllianceMenu.allianceInfoMenu", View.FilledByGame },
			{ "AllianceMenu.createAlliaceMenu", View.FilledByGame },
			{ "AllianceMenu.boardMenu", View.FilledByGame },
			{ "AllianceMenu.adminMenu", View.FilledByGame },
			{ "AllianceMenu.diningPopup", View.FilledByGame },
			{ "AllianceMenu.manaSpringPopup", View.FilledByGame },
			{ "AllianceMenu.allianceInfoPopup", View.FilledByGame },
			{ "ShopMenu.summonMenu", View.FilledByGame },
			{ "ShopMenu.goldMenu", View.FilledByGame },
			{ "ShopMenu.shoesMenu", View.FilledByGame },
			{ "ShopMenu.gemMenu", View.FilledByGame },
			{ "ShopMenu.packageMenu", View.FilledByGame },
			{ "ShopMenu.trophyMenu", View.FilledByGame },
			{ "HeroStoryMenu.firstStep", View.FilledByGame },
			{ "HeroStoryMenu.secondStep", View.FilledByGame },
			{ "NineUnitSelectPopup.supporterSelectPopup", View.FilledByGame },
			{ "NineUnitSelectPopup.buyAutoBattleTicketPopup", View.FilledByGame },
			{ "NineUnitSelectPopup.repeatSetPopup", View.FilledByGame },
			{ "NineUnitSelectPopup.chargeEnterPopup", View.FilledByGame },
			{ "NineUnitSelectPopup.partySkillInfoPopup", View.FilledByGame },
			{ "NineUnitSelectPopup.nineUnitChoosePopup", View.FilledByGame },
			{ "AdventureCrownRewardPopup.rewardPopup", View.FilledByGame },
			{ "MagicsocietyPopup.m_ItemGetPopup", View.FilledByGame },
			{ "MainUserInfo.dialogueTestPopup", View.FilledByGame },
			{ "MineSubPopupCanvas.m_MineAllOpenPopup", View.FilledByGame },
			{ "TownPopup.m_HeroSelect", View.FilledByGame },
		};
	}
}
