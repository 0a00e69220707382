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
using UnityEngine;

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
		static View DragonCut(eDespawnKind kind)
		{
			return new View { Scripts = new Type[] { typeof(DeSpawnTimer) },
				Values = new Dictionary<string, object> { { "iDragonVnum", 4001 }, { "despawnKind", kind } } };
		}

		static View EndButton(eRewardEndType type)
		{
			return new View { Scripts = new Type[] { typeof(RewardEndBtn) }, Values = new Dictionary<string, object> { { "rewardEndType", type } } };
		}

		public static View Get(string key)
		{
			View view;
			return key != null && s_Table.TryGetValue(key, out view) ? view : null;
		}

		static readonly Dictionary<string, View> s_Table = new Dictionary<string, View>
		{
			// prefabs whose script has another name
			{ "TranslationPrefab", View.Of(typeof(Translation)) },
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

			// the battle's: the characters (the vnum each prefab holds), a monster's ring (drawn by its first child), the
			// gold and treasure a monster drops, the final skill's cut
			{ "DasonObj", new View { Values = new Dictionary<string, object> { { "m_iVnum", 1 } } } },
			{ "DohaObj", new View { Values = new Dictionary<string, object> { { "m_iVnum", 2 } } } },
			{ "DaehoObj", new View { Values = new Dictionary<string, object> { { "m_iVnum", 3 } } } },
			{ "CharObj", new View { Values = new Dictionary<string, object> { { "m_iVnum", 3001 } } } },
			// the abyss's boss, the earth dragon, with the effect its basic attack lays on; its cuts, each the timer that
			// moves the abyss on (the start lets the boss in, the breath ends in a loss, the death in a clear)
			{ "DragonObj", new View { Scripts = new Type[] { typeof(DragonObj), typeof(OnAttackController) },
				Values = new Dictionary<string, object> { { "m_iVnum", 4001 }, { "bAbyssBoss", true } } } },
			// the abyss's stand-ins for its boss in the heroes' lines: what hits them hits the boss
			{ "DummyMon", new View { Values = new Dictionary<string, object> { { "m_iVnum", 3004 }, { "bDummyMon", true } } } },
			{ "4001_EarthDragon_start", DragonCut(eDespawnKind.eStart) },
			{ "4001_EarthDragon_breath", DragonCut(eDespawnKind.eBreath) },
			{ "4001_EarthDragon_die", DragonCut(eDespawnKind.eDie) },
			{ "Char_Ring", new View { Children = new Dictionary<string, View> { { "Ring", View.Of(typeof(MeshRenderer)) } } } },
			{ "Boss_Ring", new View { Children = new Dictionary<string, View> { { "Ring", View.Of(typeof(MeshRenderer)) } } } },
			{ "Fx_Gold", View.Of(typeof(RewardObject)) },
			{ "Fx_Box", View.Of(typeof(RewardObject)) },
			{ "MaxFinal", View.Of(typeof(MaxFinalSkillMgr)) },
			// a buff's mark over a character: its particles and the icon texture of each kind (BuffFx.TextureIndex)
			{ "Fx_Debuff_Buff", new View { Scripts = new Type[] { typeof(BuffFx) },
				Children = new Dictionary<string, View> { { "Particle", View.Of(typeof(ParticleSystem), typeof(ParticleSystemRenderer)) } },
				Fields = new Dictionary<string, View> { { "textureKey", View.Slots(12) } } } },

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
			{ "AudioBoxMgr.m_PathUISceneSoundClip", View.Slots(16) },
			{ "BattleMgr.m_HeroCharList", View.Slots(9) },
			{ "BattleMgr.m_EnemyCharList", View.Slots(15) },

			// the abyss boss's rage bar starts empty
			{ "AbyssGageMgr.rageBar", new View { Values = new Dictionary<string, object> { { "Value", 0f }, { "NewValue", 0f } } } },

			// the battle's result: the win and loss cuts it plays (the adventure's on its reward child)
			{ "RewardUIMgr.battleLost", View.Of(typeof(Animation)) },
			{ "RewardUIMgr.battleAdventureWin", new View { Children = new Dictionary<string, View> { { "Battle_Reword", View.Of(typeof(Animation)) } } } },
			{ "RewardUIMgr.battleAdventureHeroWin", new View { Children = new Dictionary<string, View> { { "Battle_Reword", View.Of(typeof(Animation)) } } } },
			// its buttons, each the end button of its kind (back: to the menu of the stage's mode)
			{ "RewardUIMgr.homeBtn", EndButton(eRewardEndType.Home) },
			{ "RewardUIMgr.worldMapBtn", EndButton(eRewardEndType.WorldMap) },
			{ "RewardUIMgr.replayBtn", EndButton(eRewardEndType.Replay) },
			{ "RewardUIMgr.backBtn", EndButton(eRewardEndType.Replay) },
			{ "RewardUIMgr.nextStageBtn", EndButton(eRewardEndType.NextStage) },
			{ "RewardUIMgr.trainingBtn", EndButton(eRewardEndType.Training) },

			// fields that the game fills itself (loading a prefab) when they are empty
			{ "EpicTales.chatCanvas", View.FilledByGame },
			{ "EpicTales.m_BannerPopupMgr", View.FilledByGame },
			{ "UIManager.m_HeroPlaceRaceInfoPopup", View.FilledByGame },
			{ "BattleMgr.repeatPopup", View.FilledByGame },
			{ "CharObj.myHud", View.FilledByGame },
			{ "CharObj.myBuff", View.FilledByGame },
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
