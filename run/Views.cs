// The start, the engine's part: the one table of views, what a prefab or scene file would hold beyond the blank
// placeholders (Placeholders) and the script of a prefab's own name (Prefabs). No art: pictures, clips and sounds
// stay blank. Read by the prefab and scene builders; one entry a line, keyed by
//   "Name"         a prefab, by the last part of the path the game loads it by (or that a field below names), or a
//                  scene, by its name (its Children are the scene's root objects)
//   "Class.field"  a serialized field of a script (the class that declares it)
// and holding a View, written with the helpers below or as new View { ... }:
//   Of(typeof(A), ...)   the scripts on the object (a prefab: in place of the script of its own name)
//   Prefab("Name")       a field that points at a prefab: the prefab of that name, built once as if loaded
//   At("A/B")            a field that points at the named child at that path under the script's object ("": itself,
//                        "..": its parent)
//   Slots(n)             an array or list field of n elements, each a blank placeholder
//   Slots(v0, v1, ...)   an array or list field whose elements are these views (null: a blank placeholder)
//   List("Cell")         a ReuseableScroller: its cells are copies of the prefab Cell (whose script takes the rows),
//                        under its child "Grid", in a view the size of the screen
//   FilledByGame         a field that the game fills itself when it is empty: it stays empty
//   None                 a field that the object leaves empty (the code asks whether it is set)
//   Children             named children ("A/B": B under A) that the code looks up, each a view (null: a blank object)
//   Hidden               the object starts hidden (a child of a view, or a field's own object)
//   Fields               views of the fields of the object's scripts that differ from the table's "Class.field"
//   Value("f", v)        a plain value of a field or property of the object's scripts (Values: several)
//   Values               plain values of the object's scripts' fields or properties (numbers, flags, enums; a Text's
//                        text), by name
//   Size                 the size of the object's rectangle (its RectTransform's sizeDelta)
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Run
{
	sealed class View
	{
		public Type[] Scripts;
		public string PrefabName;
		public string Path;
		public View[] Items;
		public bool Empty;
		public bool Hidden;
		public Dictionary<string, View> Children;
		public Dictionary<string, View> Fields;
		public Dictionary<string, object> Values;
		public Vector2? Size;

		public static View Of(params Type[] scripts)
		{
			return new View { Scripts = scripts };
		}

		public static View Prefab(string name)
		{
			return new View { PrefabName = name };
		}

		public static View At(string path)
		{
			return new View { Path = path };
		}

		public static View Slots(int count)
		{
			return new View { Items = new View[count] };
		}

		public static View Slots(params View[] items)
		{
			return new View { Items = items };
		}

		public static View List(string cell)
		{
			return new View
			{
				Scripts = new Type[] { typeof(ReuseableScroller) },
				Fields = new Dictionary<string, View> { { "mg_CellPrefab", Prefab(cell) }, { "mt_Content", At("Grid") } },
				Size = new Vector2(Screen.width, Screen.height),
			};
		}

		public static View Value(string name, object value)
		{
			return new View { Values = new Dictionary<string, object> { { name, value } } };
		}

		public static readonly View FilledByGame = new View { Empty = true };

		public static readonly View None = new View { Empty = true };
	}

	static class Views
	{
		static View DragonCut(eDespawnKind kind)
		{
			return new View { Scripts = new Type[] { typeof(DeSpawnTimer) },
				Values = new Dictionary<string, object> { { "iDragonVnum", 4001 }, { "despawnKind", kind } } };
		}

		// a result screen's party tab; its level number named, as the hero story win's tabs lie past the depth that
		// blank scripts are made to
		static View ResultTab()
		{
			return new View { Fields = new Dictionary<string, View> { { "raceCheckImage", View.FilledByGame }, { "spriteLevelNum", View.Of(typeof(AutoMakeSpriteNumber)) } } };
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

		static View StoryBlack()
		{
			return new View
			{
				Scripts = new Type[] { typeof(UIFadeFX) },
				Values = new Dictionary<string, object>
				{
					{ "m_FXType", eUIFadeFXType.OnEnable }, { "m_FXActType", eUIFadeFXActType.FadeOut }, { "m_Time", 1f }, { "enabled", false },
				},
			};
		}

		// a shop tab: its scroll view (child 0) holds the grid (its child 0) of the tab's offers, one ShopCell each, with
		// the price its label shows (prices: one an offer, null where the code sets it)
		static View ShopTab(ShopType type, int first, int count, params string[] prices)
		{
			Dictionary<string, View> children = new Dictionary<string, View>
			{
				{ "Scroll", View.Of(typeof(UnityEngine.UI.ScrollRect)) },
				{ "Scroll/Grid", View.Of(typeof(UnityEngine.UI.GridLayoutGroup)) },
			};
			for (int i = first; i < first + count; i++)
			{
				children.Add("Scroll/Grid/ShopCell" + i, new View
				{
					Scripts = new Type[] { typeof(ShopCell) },
					Values = new Dictionary<string, object> { { "shopType", type }, { "iIdx", i } },
					Fields = prices.Length > 0 && prices[i - first] != null ? new Dictionary<string, View> { { "PriceText", View.Value("text", prices[i - first]) } } : null,
				});
			}
			return new View { Children = children };
		}

		// a slot whose script takes its ButtonSound from its own object
		static View SoundButton()
		{
			return View.Of(typeof(ButtonSound));
		}

		static View SoulStoneSlot(int slot)
		{
			return new View { Values = new Dictionary<string, object> { { "mi_SlotIndex", slot } },
				Fields = new Dictionary<string, View> { { "m_HeroPlaceSolidarity", View.At("..") } } };
		}

		static View AchievementTab(AchievementType_E type, int nameId)
		{
			return new View { Values = new Dictionary<string, object> { { "m_InitType", type } },
				Children = new Dictionary<string, View> { { "nameText", Localized(nameId) } },
				Fields = new Dictionary<string, View> { { "m_AchievementMenu", View.At("..") }, { "nameText", View.At("nameText") } } };
		}

		// a label that shows its translation row, as the game's own LocalizedText labels do
		static View Localized(int id)
		{
			return new View { Scripts = new Type[] { typeof(LocalizedText) }, Values = new Dictionary<string, object> { { "m_StringTableId", id } } };
		}

		// an effect whose script plays it, with an animator of one blank clip
		static View AnimatorEffect()
		{
			return new View { Scripts = new Type[] { typeof(Animation_Play_Effect), typeof(Animator) },
				Values = new Dictionary<string, object> { { "runtimeAnimatorController", new RuntimeAnimatorController { animationClips = new AnimationClip[] { new AnimationClip() } } } } };
		}

		// the gold tab's five shoe offers, beside its gold offers in its grid, with the prices that their confirm popup
		// shows (the first: the code sets it)
		static View ShoeOffers(View goldTab)
		{
			string[] prices = { null, "135", "180", "225", "270" };
			for (int i = 0; i < prices.Length; i++)
			{
				goldTab.Children.Add("Scroll/Grid/ShoesCell" + i, new View
				{
					Scripts = new Type[] { typeof(ShopCell) },
					Values = new Dictionary<string, object> { { "shopType", ShopType.Shoes }, { "iIdx", i } },
					Fields = prices[i] != null ? new Dictionary<string, View> { { "PriceText", View.Value("text", prices[i]) } } : null,
				});
			}
			return goldTab;
		}

		// the package tab's six offers (PackageType.Normal, iIdx 0-5), in its grid
		static View PackageOffers()
		{
			View[] items = new View[6];
			for (int i = 0; i < items.Length; i++)
				items[i] = new View { Path = "packageLayout/PackageCell" + i, Scripts = new Type[] { typeof(PackageCell) },
					Values = new Dictionary<string, object> { { "shopType", ShopType.Package }, { "packageType", PackageType.Normal }, { "iIdx", i } } };
			return View.Slots(items);
		}

		// the production menu with its six tiles, shown, one of each kind (ProductionSubMenuKind_E)
		static View ProductionMenu()
		{
			Dictionary<string, View> tiles = new Dictionary<string, View>();
			for (int i = 0; i < 6; i++)
				tiles.Add("SubMenu" + i, new View { Scripts = new Type[] { typeof(ProductionSubMenu) }, Values = new Dictionary<string, object> { { "m_isMenuKind", (ProductionSubMenuKind_E)i } } });
			return new View { Scripts = new Type[] { typeof(ProductionMenuManager) }, Children = tiles };
		}

		static View MakeItem()
		{
			return View.Of(typeof(ItemKindSetting), typeof(UnityEngine.EventSystems.EventTrigger));
		}

		static View WorldMapCell(eStageType type)
		{
			return View.Value("stageType", type);
		}

		// a label that the code shows and hides through its parent: under a parent of its own (mt_GradeBox/mt_Grade)
		static View InBox(string field)
		{
			return View.At(field + "Box/" + field);
		}

		// an array of such labels, each under a parent of its own (mt_SetName0Box/mt_SetName0, ...)
		static View InBoxes(string field, int count)
		{
			View[] items = new View[count];
			for (int i = 0; i < count; i++)
				items[i] = InBox(field + i);
			return View.Slots(items);
		}

		// rows that the code shows and hides, each with its label under it (mt_SubOptionObj0/mt_SubOption0, ...)
		static View Rows(string row, string label, int count)
		{
			View[] items = new View[count];
			for (int i = 0; i < count; i++)
				items[i] = View.At(row + i + (label != null ? "/" + label + i : ""));
			return View.Slots(items);
		}

		// labels each under a parent of its own, in the named child (a tab the code hides)
		static View InTab(string tab, View labels)
		{
			foreach (View label in labels.Items)
				label.Path = tab + "/" + label.Path;
			return labels;
		}

		// such labels, each with its script filled (mt_MaterialText0 under mg_Materials0, ...)
		static View Rows(string row, string label, int count, Type script)
		{
			View[] items = new View[count];
			for (int i = 0; i < count; i++)
				items[i] = At(row + i + "/" + label + i, View.Of(script));
			return View.Slots(items);
		}

		// a view at the named child's place (a list in the part the code hides)
		static View At(string path, View view)
		{
			view.Path = path;
			return view;
		}

		// a step of the logo scene: hidden until LogoSceneManager.Process shows it
		static View Step(params Type[] scripts)
		{
			return new View { Scripts = scripts, Hidden = true };
		}

		static readonly Dictionary<string, View> s_Table = new Dictionary<string, View>
		{
			// scenes: their root objects (beside the main camera and TopSingleTone, which every scene holds)
			{ "LogoScene", new View { Children = new Dictionary<string, View>
			{
				{ "RootSingleTone", View.Of(typeof(RootSingleTone)) },
				{ "SceneManager", View.Of(typeof(SceneManager)) },
				// the steps, one object a step, shown in LogoSceneProcessStep_E order through mg_ProcessObj
				{ "LogoSceneManager", new View { Scripts = new Type[] { typeof(LogoSceneManager) }, Children = new Dictionary<string, View>
				{
					{ "Logo", Step(typeof(LogoManager)) },
					{ "Patch", Step(typeof(PatchManager)) },
					{ "ClientData", Step(typeof(ClientDataLoadingManager)) },
					{ "Login", Step(typeof(LoginManager)) },
					{ "ServerSelect", Step(typeof(ServerSelectManager)) },
					{ "ServerSelect/CreateUserPopup", new View { Scripts = new Type[] { typeof(CreateUserPopup) }, Hidden = true } },
					{ "ServerSelect/ServerList", Step(typeof(ServerList)) },
					{ "ServerSelect/SelectBtnImage", View.Of(typeof(UnityEngine.UI.Image), typeof(AlphaAnimation)) },
					{ "ServerData", Step(typeof(ServerDataLoadingManager)) },
				} } },
			} } },
			{ "LogoSceneManager.mg_ProcessObj", View.Slots(View.At("Logo"), View.At("Patch"), View.At("ClientData"), View.At("Login"), View.At("ServerSelect"), View.At("ServerData")) },
			{ "LogoSceneManager.mg_GameStoryPrefab", View.Prefab("GameStory") },
			{ "LogoManager.m_Logos", View.Slots(1) },
			{ "ServerSelectManager.mg_CreateUserPopup", View.At("CreateUserPopup") },
			{ "ServerSelectManager.m_ServerList", View.At("ServerList") },
			{ "ServerSelectManager.mi_SelectBtnImage", View.At("SelectBtnImage") },
			// the sign-in terms, shown by LoginManager until both are agreed to: a button for each
			{ "LoginManager.mg_TermsManager", new View { Scripts = new Type[] { typeof(TermsManager) }, Hidden = true } },
			{ "TermsManager.mi_Btn", View.Slots(2) },
			// an alpha animation fades the picture of its own object
			{ "AlphaAnimation.m_Target", View.At("") },
			{ "MainScene", new View { Children = new Dictionary<string, View> { { "UIManager", View.Of(typeof(UIManager)) } } } },

			// prefabs whose script has another name
			{ "TranslationPrefab", View.Of(typeof(Translation)) },
			{ "BannerPopup", View.Of(typeof(BannerPopupMgr)) },
			{ "ChattingCanvas", View.Of(typeof(ChatCanvas)) },
			// the main menu, with the places of its six heroes (EpicTales.m_mainCharVnum): where each stands and which way
			// it faces on the main page (left) and on the team page (right), and the place on each page it runs to
			{ "MainMenuCanvas", new View {
				Scripts = new Type[] { typeof(MainMenuManager), typeof(MainMenuCharManager), typeof(MainMenuScrollManager), typeof(NpcInfoManager) },
				Values = new Dictionary<string, object>
				{
					{ "charPosList", new Vector3[] { new Vector3(-250f, 0f, 0f), new Vector3(-150f, 0f, 0f), new Vector3(-50f, 0f, 0f),
						new Vector3(50f, 0f, 0f), new Vector3(150f, 0f, 0f), new Vector3(250f, 0f, 0f) } },
					{ "charMoveRightPosXList", new List<float> { 250f, 350f, 450f, 550f, 650f, 750f } },
					{ "leftCharPosIndex", new int[] { 0, 1, 2, 3, 4, 5 } },
					{ "rightcharPosIndex", new int[] { 0, 1, 2, 3, 4, 5 } },
					{ "charLeftRotList", new Vector3[] { new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f),
						new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f) } },
					{ "charRightRotList", new Vector3[] { new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f),
						new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f) } },
				} } },
			{ "MainMenuBtnCanvas", View.Of(typeof(MainMenuBtnManager), typeof(MainUserInfo)) },
			{ "MainMenuLowBtnCanvas", View.Of(typeof(MainMenuLowBtnManager)) },
			// with the goods bar's shortcuts into the shop's tabs
			{ "GoodsCanvas", View.Of(typeof(GoodsCanvas), typeof(GoodsBtnControlManager), typeof(GoodsBtnsManager)) },
			{ "HeroPlaceMenu", View.Of(typeof(HeroPlaceMenuManager)) },
			{ "HeroStorySecondStepMenu", View.Of(typeof(HeroStorySecondStep)) },
			{ "HeroStoryFirstStepMenu", View.Of(typeof(HeroStoryFirstStep)) },
			{ "ItemInfo", View.Of(typeof(SubInfoTooltip)) },
			{ "GMMenuPopup", View.Of(typeof(GMMenu)) },
			{ "ProductionMenu", ProductionMenu() },
			{ "ProductionMenuManager.m_SubMenus", View.Slots(View.At("SubMenu0"), View.At("SubMenu1"), View.At("SubMenu2"), View.At("SubMenu3"), View.At("SubMenu4"), View.At("SubMenu5")) },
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
			// cells and popups that take a button or a canvas group from their own object
			{ "ServerCell", View.Of(typeof(ServerCell), typeof(UnityEngine.UI.Button)) },
			{ "InventoryHeroCell", View.Of(typeof(InventoryHeroCell), typeof(UnityEngine.UI.Button)) },
			{ "InventoryFoodItemCell", View.Of(typeof(InventoryFoodItemCell), typeof(ButtonSound)) },
			{ "HeroGradeUpPopup", View.Of(typeof(HeroGradeUpPopup), typeof(CanvasGroup)) },
			{ "AbilityTextEff", View.Of(typeof(AbilityTextEff), typeof(UnityEngine.UI.Outline)) },
			// effects: the script the game takes from the copy
			// a summon's effect, closed by a tap on its background (UIEffBgBtn, which destroys the effect)
			{ "UIEffBgBtn.destroyObj", View.At("") },
			{ "ShopSummonEff00", View.Of(typeof(AnimationSummonEffect), typeof(UIEffBgBtn)) },
			{ "ShopSummonEff01", View.Of(typeof(AnimationSummonEffect), typeof(UIEffBgBtn)) },
			{ "ShopSummonEff03", View.Of(typeof(AnimationSummonEffect), typeof(UIEffBgBtn)) },
			{ "ShopSummonEff02", View.Of(typeof(Animation_Play_Effect)) },
			{ "GradeUpEff", View.Of(typeof(Animation_Play_Effect)) },
			{ "ReincarnationEff", View.Of(typeof(Animation_Play_Effect)) },
			{ "FusionMenuEff", View.Of(typeof(FusionMenuEff)) },
			{ "EquipComposeEff", View.Of(typeof(EquipComposeEff)) },
			{ "MineSubPopupCanvas", View.Of(typeof(MineSubPopupCanvas)) },
			// the soul stone reinforcement's effects wait for their animator's clip (blank: no length)
			{ "SoulStoneReinforceEff", AnimatorEffect() },
			{ "SoulStoneSucessEff", AnimatorEffect() },
			{ "TrainingTextEff", View.Of(typeof(AbilityTextEff), typeof(UnityEngine.UI.Outline)) },

			// the battle's: the characters (the vnum each prefab holds), a monster's ring (drawn by its first child), the
			// gold and treasure a monster drops, the final skill's cut
			{ "Obj_Dason", new View { Scripts = new Type[] { typeof(DasonObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 1 } },
				Children = new Dictionary<string, View>
				{
					// its model: the skinned mesh and the skeleton whose pelvis carries the dark energy of its passive
					{ "Obj_Dason/Mesh", View.Of(typeof(SkinnedMeshRenderer)) },
					{ "Obj_Dason/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Head", null },
					// the passive's effect player (its skill slot, 3, in the hero's skill row)
					{ "PassiveEffect", new View { Scripts = new Type[] { typeof(EventEffectPlayer) }, Values = new Dictionary<string, object> { { "m_iSkillVnum", 3 } } } },
				} } },
			{ "Obj_Doha", new View { Scripts = new Type[] { typeof(DohaObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 2 } } } },
			{ "Obj_Daeho", new View { Scripts = new Type[] { typeof(DaehoObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 3 } } } },
			{ "Obj_Mika", new View { Scripts = new Type[] { typeof(MikaObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 101 } } } },
			{ "Obj_RokTau", new View { Scripts = new Type[] { typeof(RokTauObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 107 } } } },
			{ "Obj_AngryMustache", new View { Scripts = new Type[] { typeof(AngryMustacheObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 201 } } } },
			{ "Obj_Doloreas", new View { Scripts = new Type[] { typeof(DoloreasObj) }, Values = new Dictionary<string, object> { { "m_iVnum", 203 } } } },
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
			// the tutorial's last cut: its timer then fades the black screen in (UIFadeFX, once the game enables it) over
			// the lines of the prologue, one line (its translation id)
			{ "EarthDragon_Prologue", new View { Scripts = new Type[] { typeof(DeSpawnTimer) },
				Values = new Dictionary<string, object> { { "despawnKind", eDespawnKind.ePrologue }, { "ms_StoryMsgID", new int[] { 110003 } } },
				Fields = new Dictionary<string, View> { { "ms_StoryMsg", View.Slots(1) },
					{ "mi_BlackBG", new View { Scripts = new Type[] { typeof(UIFadeFX) }, Values = new Dictionary<string, object>
						{ { "m_FXType", eUIFadeFXType.OnEnable }, { "m_FXActType", eUIFadeFXActType.FadeIn }, { "m_Time", 1f }, { "enabled", false } } } } } } },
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
			{ "PackageMenu.packageCellList", PackageOffers() },
			{ "FusionMenuManager.mg_FusionMenuEffPrefab", View.Prefab("FusionMenuEff") },
			{ "UIManager.mg_EquipComposeEffPrefab", View.Prefab("EquipComposeEff") },
			{ "MinePopup.mg_SubPopupCanvasPrefab", View.Prefab("MineSubPopupCanvas") },
			{ "SoulStoneReinforcePopup.mg_SoulStoneReinforceEffPrefab", View.Prefab("SoulStoneReinforceEff") },
			{ "SoulStoneReinforcePopup.mg_SoulStoneSucessEffPrefab", View.Prefab("SoulStoneSucessEff") },
			{ "AchievementDirectPopupManager.tempPopupObj", View.Prefab("AchievementDirectPopup") },

			// lists: the cell prefab of each ReuseableScroller
			{ "AbyssMenu.cellScroller", View.List("AbyssMonsterInfoCell") },
			{ "AbyssRewardListPopup.cellScroller", View.List("AbyssRewardCell") },
			{ "AchievementMenu.m_ReuseableScroller", View.List("MissionCell") },
			{ "AdventureCrownRewardPopup.rewardCellScroller", View.List("AdventureCrownRewardCell") },
			{ "AllianceAdministrationMenu.requestPeopleScroll", View.List("RequestAlliancePeopleCell") },
			{ "AllianceInfoMenu.alliancePeopleScroll", View.List("AllianceInfoPeopleCell") },
			{ "AllianceInfoPopup.alliancePeopleScoll", View.List("AllianceInfoPeopleCell") },
			{ "AllianceListMenu.recomAllianceScroller", View.List("AllianceCell") },
			{ "AllianceListMenu.requestAllianceScoller", View.List("RequestAllianceCell") },
			{ "ArenaLogListPopup.scroller", View.List("ArenaLogCell") },
			{ "AutoBattleRewardPopup.rewardScroller", View.List("AutoBattleRewardCell") },
			{ "ChangePortraitPopup.iconScroller", View.List("UserPortraitCell") },
			{ "CharacterGetStagePopup.m_ReuseableScroller", View.List("HeroGetStageCell") },
			// the chat window's lines and channel field, in its content that ChatCanvas.Start hides
			{ "ChatCanvas.textScroller", At("chatContent/textScroller", View.List("ChatTextCell")) },
			{ "ChatCanvas.channelInputField", View.At("chatContent/channelInputField") },
			// its body field, its channel's label and the channel field that ShowChangeChanel shows, in its content too
			{ "ChatCanvas.bodyInputField", View.At("chatContent/bodyInputField") },
			{ "ChatCanvas.ChannelLabel", View.Slots(View.At("chatContent/ChannelLabel")) },
			{ "ChatCanvas.channelChanger", new View { Path = "chatContent/channelChanger", Hidden = true } },
			// the user popup's name, guild, level and portrait, under the popup that shows and hides them
			{ "ChatCanvas.focusUserNickname", View.At("focusUserPopup/focusUserNickname") },
			{ "ChatCanvas.focusUserGuildName", View.At("focusUserPopup/focusUserGuildName") },
			{ "ChatCanvas.focusUserLevel", View.At("focusUserPopup/focusUserLevel") },
			{ "ChatCanvas.focusUserPortrait", View.At("focusUserPopup/focusUserPortrait") },
			{ "CooperativeMemberMenu.friendListScroller", View.List("CooperativeMemberCell") },
			{ "DialogueTestPopup.dialogueScroller", View.List("DialogueTestCell") },
			{ "DinnerMenu.joinScroller", View.List("GuildEventJoinerCell") },
			{ "FoodShopPopup.m_ReuseableScroller", View.List("FoodShopCell") },
			{ "FusionSoulStoneInvenPopup.m_ReuseableScroller", View.List("FusionSoulStoneCell") },
			{ "GiveGuildReaderPopup.alliancePeopleScroll", View.List("GiveGuildReaderCell") },
			{ "GoldenIslandBeforeRankingPopup.scroller", View.List("GoldenIslandRankCell") },
			{ "GoldenIslandLeagueLayout.scroller", View.List("GoldenIslandRankCell") },
			{ "GuildBoardMenu.boardScroller", View.List("GuildBoardWrittenCell") },
			{ "HeroBoardPopup.boardScroller", View.List("BoardWrittenCell") },
			{ "HeroPlaceOptionAbilityInfo.m_ReuseableScroller", View.List("MonsterOptionAbilityCell") },
			{ "HeroPlaceSolidarity.m_ReuseableScroller", View.List("SoulStoneCell") },
			{ "HeroPortraitManager.cellScroller", View.List("ChangePortraitCell") },
			{ "HeroSummonPopup.m_ReuseableScroller", View.List("HeroGetStageCell") },
			{ "InventoryMenu.m_ReuseableScroller", View.List("ItemCell") },
			{ "InventoryUseFoodHeroPopup.m_HeroReuseableScroller", View.List("InventoryHeroCell") },
			{ "InventoryUseFoodHeroPopup.m_ItemReuseableScroller", View.List("InventoryFoodItemCell") },
			{ "KakaoFriendInviteMenu.inviteScoller", View.List("KakaoFriendInviteCell") },
			{ "KakaoFriendMenu.scroller", View.List("KakaoFriendCell") },
			{ "LegendEquipInvenPopup.m_ReuseableScroller", View.List("LegendEquipInvenCell") },
			{ "LegendEquipKeepMenu.m_ReuseableScroller", View.List("LegendEquipKeepCell") },
			{ "LegendEquipMakeMenu.m_ReuseableScroller", View.List("LegendEquipcCell") },
			{ "LegendEquipReinforcePopup.m_ReuseableScroller", View.List("LegendEquipReinforceCell") },
			{ "LordMemoryPopup.dialogueScroller", View.List("LordMemoryCell") },
			{ "MagicsocietyPopup.m_ReuseableScroller", View.List("MakeItemCell") },
			{ "MailMenu.m_ReuseableScroller", View.List("MailCell") },
			{ "ManaSpringMenu.userScoller", View.List("GuildEventJoinerCell") },
			{ "MaterialInfo.m_ReuseableScroller", View.List("MaterialGetStageCell") },
			{ "NineUnitHeroSelectPanel.heroPanelScoller", View.List("NineUnitPanelCell") },
			// the hero panel shows only for a chosen slot (ClickUserTab, hidden again by HideHeroSelectPanel)
			{ "NineUnitSelectPopup.heroSelectPanel", new View { Hidden = true } },
			// labels that the code shows and hides through their parent
			{ "NineUnitSelectPopup.remainCntText", View.At("remainCntBG/remainCntText") },
			{ "NineUnitSelectPopup.repeatBattleText", View.At("adventrueDedcatedTrans/repeatBattleText") },
			{ "NineUnitSelectPopup.hsJoinInfoText", View.At("hsJoinInfoTrans/hsJoinInfoText") },
			{ "NineUnitSupporterSelectPopup.supporterScroller", View.List("ProductionHeroCell") },
			// the party guide's title, message and OK label: LocalizedText labels of their rows (SettingText sets its own for
			// BEFORE_BATTLE)
			{ "NineUnitSelectChoosePopup", new View { Children = new Dictionary<string, View> { { "titleText", Localized(4259) }, { "msgText", Localized(4260) }, { "okText", Localized(4263) } },
				Fields = new Dictionary<string, View> { { "titleText", View.At("titleText") }, { "msgText", View.At("msgText") }, { "okText", View.At("okText") } } } },
			{ "NormalPortraitManager.cellScroller", View.List("ChangePortraitCell") },
			{ "PartySkillInfoInPopup.scroller", View.List("PartySkillInfoCell") },
			{ "PortExchangePopup.m_ReuseableScroller", View.List("PortExchangeItemCell") },
			{ "PortExchangeItemCell.mt_SelectCount", View.At("mg_SelectItem/mt_SelectCount") },
			{ "RankingListPopup.scroller", View.List("ArenaRankerCell") },
			// a ranker's team detail: a cell for each of an arena team's five heroes, in the detail that it shows
			{ "RankingListPopup.detailHeroList", View.Slots(At("detailInfoToolTip/detailHero0", View.Of(typeof(ArenaEnemyCell))),
				At("detailInfoToolTip/detailHero1", View.Of(typeof(ArenaEnemyCell))), At("detailInfoToolTip/detailHero2", View.Of(typeof(ArenaEnemyCell))),
				At("detailInfoToolTip/detailHero3", View.Of(typeof(ArenaEnemyCell))), At("detailInfoToolTip/detailHero4", View.Of(typeof(ArenaEnemyCell)))) },
			{ "RecruitmentMenu.receiveScroll", View.List("CooperativeRecruitmentCell") },
			{ "RecruitmentMenu.recommendScroll", View.List("CooperativeRecruitmentCell") },
			{ "RewardBattleLog.scroller", View.List("RewardBattleLogCell") },
			{ "SelectGuildMarkPopup.markScoller", View.List("GuildMarkCell") },
			{ "SelectHeroSummonPopup.scroller", View.List("SelectHeroSummonCell") },
			{ "ServerList.serverScroller", View.List("ServerCell") },
			{ "SoulStoneSellPopup.m_ReuseableScroller", View.List("FusionSoulStoneCell") },
			{ "TownSelectHero.m_ReuseableScroller", View.List("ProductionHeroCell") },
			{ "TrainingDetailPopup.heroSelectScroll", View.List("TrainingHeroCell") },
			{ "TrainingSchoolPopup.scroller", View.List("TrainingSlotCell") },
			// the list on the parent of the cell grid (its content)
			{ "HeroSelectCanvas", new View { Scripts = new Type[] { typeof(HeroSelectCanvas) }, Children = new Dictionary<string, View> { { "Scroll", View.List("SoulTowerHeroCell") } } } },
			{ "HeroSelectCanvas.mt_CreateSoulTowerCellGrid", View.At("Scroll/Grid") },
			{ "SoulTowerMenu", new View { Scripts = new Type[] { typeof(SoulTowerMenu) }, Children = new Dictionary<string, View> { { "Scroll", View.List("SoulTowerHeroCell") } } } },
			{ "SoulTowerMenu.mt_CreateSoulTowerCellGrid", new View { Path = "Scroll/Grid", Scripts = new Type[] { typeof(UnityEngine.UI.GridLayoutGroup) } } },

			// named children, and what the code takes from them
			// EpicTales, made once by the first TopSingleTone and kept, holds the game's network and push managers; a new
			// lord's first battle is the tutorial
			{ "EpicTales", new View { Scripts = new Type[] { typeof(EpicTales), typeof(NetworkMgr), typeof(GCMManager) },
				Children = new Dictionary<string, View> { { "Canvas", null }, { "TutorialTouchCanvas", null } },
				Values = new Dictionary<string, object> { { "stageInfo", new StageInfo { stageType = eStageType.tutorial } } } } },
			{ "EpicTales.warningPopup", View.At("Canvas/ConnectWarningPopup") },
			// the quit popup, which the back key shows and hides
			{ "EpicTales.gameQuitPopup", View.Of(typeof(GameQuitPopup)) },
			{ "ArenaMenu", new View { Scripts = new Type[] { typeof(ArenaMenu) }, Children = new Dictionary<string, View> { { "partners", null }, { "battlePartenerCell_top", null } } } },
			// the arena defence team's cells, one for each of its nine places (EpicTales.m_ArenaDefenceCharVnum)
			{ "ArenaMenu.entryParty", View.Slots(9) },
			{ "ArenaPartenerCell", View.Of(typeof(ArenaPartnerCell)) },
			// the training school's hero list, hidden until a slot picks a hero: one object that the school and its
			// detail popup both show and hide, the detail popup's own, so its list and select button show with the list
			{ "TrainingSchoolPopup", new View { Children = new Dictionary<string, View> { { "heroSelectPopup", new View { Hidden = true } } } } },
			{ "TrainingSchoolPopup.heroSelectPopup", View.At("heroSelectPopup") },
			{ "TrainingSchoolPopup.detailPopup", new View { Path = "heroSelectPopup", Scripts = new Type[] { typeof(TrainingDetailPopup) } } },
			{ "TrainingDetailPopup.heroSelectPopup", View.At("../heroSelectPopup") },
			// the golden island's ticket count, in a box of its own that the menu hides (IntoSoloRank)
			{ "GoldenIslandMenu.ticket", View.At("SoloRankLayout/TicketBox/ticket") },
			{ "GoldenIslandMenu.soloRankRaceText", View.At("SoloRankLayout/soloRankRaceText") },
			// the league's rows of the lords just above and below, each with its rank and points
			{ "GoldenIslandLeagueLayout.higherObj", Rows("higherObj", null, 3) },
			{ "GoldenIslandLeagueLayout.higherRank", Rows("higherObj", "higherRank", 3) },
			{ "GoldenIslandLeagueLayout.higherPoint", Rows("higherObj", "higherPoint", 3) },
			{ "GoldenIslandLeagueLayout.lowerObj", Rows("lowerObj", null, 3) },
			{ "GoldenIslandLeagueLayout.lowerRank", Rows("lowerObj", "lowerRank", 3) },
			{ "GoldenIslandLeagueLayout.lowerPoint", Rows("lowerObj", "lowerPoint", 3) },
			{ "ChatInline.textObj", View.Prefab("ChatTextCell") },
			{ "ChatTextCell.nickNameText", View.Of(typeof(UnityEngine.UI.ContentSizeFitter)) },
			// the dialogue letterbox: the top bar reports the end of its slide
			{ "TutorialPanelMgr.cinemaBg1", View.Value("bTop", true) },
			// the dialogue's places where a speaker stands (DialogueData.dialogueTo)
			{ "TutorialPanelMgr.charTrans", View.Slots(2) },
			// a battle's Next button, shown at the end of a round that waits for the player
			// a battle's skill panel for each hero slot, with its two skill buttons (the tutorial fills the mana of one)
			{ "BattleMgr.skillUIMgrList", View.Slots(9) },
			{ "SkillUIMgr.skillBtn", View.Slots(2) },
			{ "BattleMgr.nextBtn", new View { Scripts = new Type[] { typeof(NextStageBtn) }, Hidden = true } },
			// the round panel with the round's title, hidden where the stage shows no rounds
			{ "BattleMgr.roundInfo", View.At("roundInfo") },
			{ "BattleMgr.mt_RoundText", View.At("roundInfo/mt_RoundText") },
			// the pause panel with the pause notice and its buttons (continue, give up), shown by the pause button
			{ "BattleMgr.pausePanel", new View { Hidden = true, Children = new Dictionary<string, View>
				{ { "ContinueBtn", View.Of(typeof(ContinueBtn)) }, { "GiveupBtn", View.Of(typeof(GiveupBtn)) }, { "RepeatBtn", View.Of(typeof(RepeatBtn)) } } } },
			{ "BattleMgr.mt_PauseMsg", View.At("pausePanel/mt_PauseMsg") },
			// the simple final skill's panel, shown by the skill (InitMaxFinal) until its end
			{ "BattleMgr.simpleFinalMgr", new View { Hidden = true } },
			{ "BannerBuyPopup.cinemaBg1", View.Value("bTop", true) },
			// the popup effect camera and the size it was made for
			{ "UIManager.m_UIPopupEff", View.Of(typeof(OrthoRatioScaler)) },
			// the opening story: a stage object for each GameStoryStep, the black screens of the steps after the first
			// (faded out by UIFadeFX once the game enables it), one line of story and one after it, each by its translation id
			{ "GameStory.mg_GameStap", View.Slots(4) },
			{ "GameStory.mi_GameStapBlackBG", View.Slots(StoryBlack(), StoryBlack(), StoryBlack()) },
			{ "GameStory", new View { Values = new Dictionary<string, object> { { "ms_StoryMsgID", new int[] { 110001 } }, { "ms_AfterStoryMsgID", new int[] { 110002 } } } } },
			{ "GameStory.ms_StoryMsg", View.Slots(1) },
			{ "GameStory.m_NarrationClip", View.Slots(1) },
			{ "GameStory.ms_AfterStoryMsg", View.Slots(1) },

			// the shop's tabs and their offers (ShopCell.OnEnable and Click tell them by shopType and iIdx), with the prices
			// that the confirm popup (ShopBuyResultPopup.ItemSetting) shows
			{ "SummonMenu", ShopTab(ShopType.Summon, 0, 7, "300", "1,750", "130", "1,300", "9,800", "98,000", "100") },
			{ "GoldMenu", ShoeOffers(ShopTab(ShopType.Gold, 0, 6, null, "88", "300", "500", "1,760", "3,520")) },
			{ "GemMenu", ShopTab(ShopType.Gem, 0, 7, "5,500", "3,300", "5,500", "11,000", "33,000", "55,000", "110,000") },
			{ "TrophyMenu", ShopTab(ShopType.Trophy, 0, 5) },
			{ "FriendShopMenu", ShopTab(ShopType.Friend, 6, 2, "50", "50") },
			// the confirm's purchases-left note, shown and hidden through its parent
			{ "OtherResultItem.addDesc", View.At("addDescObj/addDesc") },
			// the world map: a cell for each act of a page (15), one for each side mode, the focus points of the map
			{ "WorldMapBtnManager.actCellList", View.Slots(15) },
			{ "WorldMapBtnManager.mainCellList", View.Slots(WorldMapCell(eStageType.HeroStory), WorldMapCell(eStageType.Abyss),
				WorldMapCell(eStageType.Dungeon), WorldMapCell(eStageType.Arena), WorldMapCell(eStageType.GoldenIslands)) },
			{ "WorldMapMenu.focusXList", View.Slots(6) },
			// the adventure's hero tier drop box: a button for each of the three hero steps
			{ "AdventureHeroBtnDropBox.dropBoxList", View.Slots(3) },

			// the sound tables, one blank clip a sound the code plays by number
			{ "AudioBoxMgr.m_PathBgmClip", View.Slots(9) },
			{ "AudioBoxMgr.m_PathUISoundClip", View.Slots(36) },
			{ "AudioBoxMgr.m_PathUISceneSoundClip", View.Slots(16) },
			{ "AudioBoxMgr.m_PathUILoopSoundClip", View.Slots(1) },

			// the scripts that the object of a field holds beside the field's own
			{ "HeroPlaceFoodPopup.m_HeroPlaceFoodHero", View.Of(typeof(UnityEngine.UI.Button)) },
			{ "MissionCell.mg_RewardBtn", View.Of(typeof(ButtonSound)) },
			{ "ShopMenu.scrollBar", View.Of(typeof(UnityEngine.UI.Scrollbar)) },
			{ "SoulTowerMenu.mi_HeroPic", View.Of(typeof(AlphaAnimation)) },
			{ "LogoSceneManager.mi_LoginBG", View.Of(typeof(UnityEngine.UI.Image)) },

			// slots the code indexes by number
			{ "ShopCell.HeroIcon", View.Slots(5) },
			{ "MissionCell.rewardItem", View.Slots(3) },
			{ "HeroStorySecondStep.stageCellList", View.Slots(4) },
			{ "HeroStoryStageCell.showEnemyCellList", View.Slots(9) },
			{ "UIImageFont.mi_Fonts", View.Slots(3) },
			{ "HeroEquipMenuMaterialList.mg_MaterialObj", View.Slots(5) },
			{ "HeroEquipMenuMaterialList.mi_MaterialIcon", View.Slots(5) },
			{ "HeroEquipMenuMaterialList.mg_MaterialSelect", View.Slots(5) },
			// an equipment's main stats (two main options) and the legend equipment make menu's four materials
			{ "InventoryEquipItem.mt_MainStat", View.Slots(2) },
			{ "LegendEquipMakeMenu.mi_MaterialIcon", View.Slots(4) },
			{ "LegendEquipMakeMenu.mt_HaveMT", View.Slots(4) },
			{ "LegendEquipMakeMenu.mt_NeedMT", View.Slots(4) },
			// a made legend equipment's main stats (its two main options)
			{ "LegendEquipItemGetPopup.mt_MainStat", View.Slots(2) },
			// the fusion's five crystals (fusionElementDic 0-4) and six attributes (the lord's attribute points)
			{ "FusionMenuManager.mt_CrystalCount", View.Slots(5) },
			{ "FusionMenuManager.mt_AttributeCount", View.Slots(6) },
			{ "FusionMenuEff.m_CrystalStandEff", View.Slots(5) },
			{ "FusionMenuEff.mg_Crystal", View.Slots(5) },
			{ "FusionMenuEff.mg_Light", View.Slots(5) },
			{ "FusionMenuEff.m_AttributeStandEff", View.Slots(6) },
			{ "FusionMenuEff.mg_Attribute", View.Slots(6) },
			{ "FusionMenuEff.mg_ExtractionAttribute", View.Slots(6) },
			// the abyss's bosses (vnum 4001 on), a picture and an effect each
			{ "AbyssMenu.abyssMonsterSpriteList", View.Slots(1) },
			{ "AbyssReadyMenu.efftObjList", View.Slots(1) },
			{ "HeroPlaceFoodPopup.m_HeroPlaceFoodItemCell", View.Slots(SoundButton(), SoundButton(), SoundButton(), SoundButton()) },
			{ "HeroPlaceMenuManager.m_EquipBtn", View.Slots(SoundButton(), SoundButton(), SoundButton(), SoundButton()) },
			{ "HeroPlaceHeroInfo.m_HeroPlaceEquipBtns", View.Slots(SoundButton(), SoundButton(), SoundButton(), SoundButton()) },
			{ "ConnectWarningPopup.mg_Btns", View.Slots(3) },
			{ "GoodsCanvas.mg_MainSceneKindGoods", View.Slots(3) },
			{ "MainMenuScrollManager.topImageTrans", View.Slots(View.Of(typeof(UnityEngine.UI.Image))) },
			{ "MainMenuScrollManager.midImageTrans", View.Slots(1) },
			{ "MainMenuScrollManager.botImageTrans", View.Slots(1) },
			// the achievements' two tabs, each opening its list in the menu it sits in (the missions', the daily ones'), with
			// its name, a LocalizedText of its translation row
			{ "AchievementMenu.tabBtn", View.Slots(AchievementTab(AchievementType_E.Mission, 15), AchievementTab(AchievementType_E.Daily, 4191)) },
			{ "MailDetailPopup.btnObj", View.Slots(2) },
			{ "MailDetailPopup.itemList", View.Slots(3) },
			{ "AchievementRewardPopup.rewardItem", View.Slots(3) },
			{ "ActCrownRewardPopup.itemList", View.Slots(3) },
			// the items a reward shows: a won stage's or dungeon's (its row's Reward names one), an abyss win's, the
			// abyss reward list row's and the abyss menu's step cell's (a step's first-clear rewards name two), a sweep
			// row's (its battle's one), the step reward's (its crown's one), the hero story's last reward (one drawn) and
			// an extraction's (ten at once)
			{ "RewardUIMgr.itemInfo", View.Slots(1) },
			{ "RewardAbyssWin.rewardItems", View.Slots(2) },
			{ "AbyssRewardCell.itemList", View.Slots(2) },
			{ "AbyssMonsterInfoCell.rewardItemList", View.Slots(2) },
			{ "AutoBattleRewardCell.itemList", View.Slots(1) },
			{ "PopupInRewardPopup.rewardItemList", View.Slots(1) },
			{ "HeroStoryLastRewardPopup.rewardItem", View.Slots(1) },
			{ "FusionExtractionCompletePopup.m_ItemKindSetting", View.Slots(10) },
			// the feature-open popup's cells: two for the unlock that opens two features (LordLevelUpRewardCell.iIdx)
			{ "FuncOpenInfo.rewardCellList", View.Slots(View.Value("iIdx", 0), View.Value("iIdx", 1)) },
			{ "TutorialRewardPopup.rewardItem", View.Slots(5) },
			{ "CoinExchangeMenu.btnImageList", View.Slots(5) },
			// the guild menu's tab buttons in AllianceMenuKind_E order, by the names SwitchButton shows them by
			{ "AllianceMenu.menuButtonList", View.Slots(View.At("AllianceListButton"), View.At("CreateAllianceButton"), View.At("AllianceInfoButton"),
				View.At("DevilSealButton"), View.At("BoardButton"), View.At("AdministrationButton")) },
			{ "CoinExchangeMenu.btnCoinImageList", View.Slots(5) },
			// the coin exchange's confirm and result, each under the part the popup shows and hides
			{ "CoinExchangeResultPopup.confirmItemInfo", At("confirmItemTrans/confirmItemInfo", View.Of(typeof(CoinExchangeMenuItemInfo))) },
			{ "CoinExchangeResultPopup.otherResultItemInfo", At("otherResultItemTrans/otherResultItemInfo", View.Of(typeof(CoinExchangeMenuItemInfo))) },
			// the third panel is read both as the solidarity (RightSubMenu) and as the equipment panel (getHeroPlaceEquip, ClickEquipMenu)
			{ "HeroPlaceMenuManager.mg_RightMenu", View.Slots(View.Of(typeof(HeroPlaceHeroInfo)), View.Of(typeof(HeroPlaceSkill)), View.Of(typeof(HeroPlaceSolidarity), typeof(HeroPlaceEquip))) },
			{ "HeroPlaceMenuManager.mg_SelectSubMenuBtn", View.Slots(3) },
			// the equipment panel: what it shows of an equipment sits in the part it hides when the slot is empty
			{ "HeroPlaceEquip.mg_Equip", View.At("mg_Equip") },
			{ "HeroPlaceEquip.mi_EquipIcon", View.At("mg_Equip/mi_EquipIcon") },
			{ "HeroPlaceEquip.mt_EquipName", View.At("mg_Equip/mt_EquipName") },
			{ "HeroPlaceEquip.mt_EquipGrade", View.At("mg_Equip/mt_EquipGrade") },
			{ "HeroPlaceEquip.mt_UseType", View.At("mg_Equip/mt_UseType") },
			{ "HeroPlaceEquip.mt_SellCount", View.At("mg_Equip/mt_SellCount") },
			{ "HeroPlaceEquip.mt_MainStat", View.Slots(View.At("mg_Equip/mt_MainStat0"), View.At("mg_Equip/mt_MainStat1")) },
			{ "HeroPlaceEquip.mt_SubStat", View.At("mg_Equip/mt_SubStat") },
			// an equipment's main stats in the reinforcement popup (as many as the equipment panel's)
			{ "EquipUpgradeInfo.mt_MainStat", View.Slots(2) },
			{ "HeroPlaceMenuManager.msp_InfoBtns", View.Slots(2) },
			// the rebirth button's name, and the hero story's name and text, sit in the objects that the code hides
			{ "HeroPlaceMenuManager.mg_ReincarnationBtn", View.At("mg_ReincarnationBtn") },
			{ "HeroPlaceMenuManager.mt_ReincarnationName", View.At("mg_ReincarnationBtn/mt_ReincarnationName") },
			{ "HeroPlaceHeroInfo.mg_HeroStory", View.At("mg_HeroStory") },
			{ "HeroPlaceHeroInfo.mt_HeroStoryName", View.At("mg_HeroStory/mt_HeroStoryName") },
			{ "HeroPlaceHeroInfo.mt_HeroStory", View.At("mg_HeroStory/mt_HeroStory") },
			// the inventory's item panels; the material's info reports to the material panel it sits in (elsewhere it has none)
			// and the material list beside it, which reports to it; the info's menu is the inventory
			{ "InventoryMenu.mg_LeftMenu", View.Slots(
				new View { Scripts = new Type[] { typeof(InventoryMaterialItem) }, Fields = new Dictionary<string, View>
					{ { "m_HeroEquipMenuMaterialList", new View { Path = "m_HeroEquipMenuMaterialList", Fields = new Dictionary<string, View> { { "m_MaterialInfo", View.At("../m_MaterialInfo") } } } },
					{ "m_MaterialInfo", new View { Path = "m_MaterialInfo", Values = new Dictionary<string, object> { { "m_RootMenu", MENUNAME_E.InventoryMenu } },
						Fields = new Dictionary<string, View> { { "m_InventoryMaterialItem", View.At("..") },
						{ "m_HeroEquipMenuMaterialList", View.At("../m_HeroEquipMenuMaterialList") } } } } } },
				View.Of(typeof(InventorySubMenuUseItem)), View.Of(typeof(InventoryEquipItem))) },
			{ "MaterialInfo.m_InventoryMaterialItem", View.None },
			{ "InventoryMenu.m_MaterialInfo", View.None },
			{ "TownPopup.mg_SubMenu", View.Slots(null, View.FilledByGame) },
			{ "TownPopup.m_ProductionItem", View.Slots(View.Value("mi_Index", 0), View.Value("mi_Index", 1), View.Value("mi_Index", 2)) },
			{ "MinePopup.m_RockCells", View.Slots(20) },
			// the mine's all-open summary: an item and its count for each of the five rocks
			{ "MineAllOpenPopup.m_ItemKindSetting", View.Slots(5) },
			{ "MineAllOpenPopup.mt_ItemCount", View.Slots(5) },
			// the guild dinner's rewards, one cell for each guildMeetingRewardList entry; the mana spring's five milestones
			{ "GuildDinnerPopup.rewardItemList", View.Slots(2) },
			{ "DinnerMenu.rewardItemList", View.Slots(2) },
			{ "ManaSpringMenu.rewardItemList", View.Slots(5) },
			// the port's six slots (portDataElement's lock costs)
			{ "PortPopup.m_PortItemCell", View.Slots(View.Value("mi_Index", 0), View.Value("mi_Index", 1), View.Value("mi_Index", 2), View.Value("mi_Index", 3), View.Value("mi_Index", 4), View.Value("mi_Index", 5)) },
			// a slot's lock cost shows on its lock, which an open slot hides
			{ "PortItemCell.mt_LockOpenCost", View.At("mg_Lock/mt_LockOpenCost") },
			// the port exchange's count popup hands the count back to the exchange popup it sits in
			{ "ItemCountPopup.m_PortExchangePopup", View.At("..") },
			// the food shop's buy popup hands the buy back to the food shop it sits in
			{ "FoodShopBuyAskPopup.m_FoodShopPopup", View.At("..") },
			{ "GoldenIslandMenu.rewardInfoPopupBtns", View.Slots(2) },
			{ "HeroSelectCanvas.mg_HeroBtnTab", View.Slots(2) },
			{ "HeroSelectCanvas.m_SoulTowerSortBtn", View.Slots(5) },
			{ "HeroSelectCanvas.m_RaceSortBtn", View.Slots(5) },
			{ "HeroPlaceHeroAbilityInfo.mt_Ability", View.Slots(13) },
			{ "HeroPlaceHeroAbilityInfo.mt_AbilityName", View.Slots(13) },
			{ "HeroPlaceSolidarity.mi_LeftSlotTabBtn", View.Slots(2) },
			{ "HeroPlaceSolidarity.mi_SlotTabBtn", View.Slots(2) },
			{ "HeroPlaceSolidarity.msp_SlotTabBtn", View.Slots(2) },
			// the soul stone tab: a hero's four slots (SoulStoneSlot 1-4), which report to the tab they sit in; its two
			// popups in SoulStonePopup_E order; a button and a count (in both the side panel and the slide bar) for each
			// of the nine sets (SoulStoneSet_E) and each of the four slots; a bonus line for each set that four stones
			// can earn
			{ "HeroPlaceSolidarity.m_Slot", View.Slots(SoulStoneSlot(1), SoulStoneSlot(2), SoulStoneSlot(3), SoulStoneSlot(4)) },
			{ "HeroPlaceSolidarity.mg_Popups", View.Slots(View.Of(typeof(SoulStoneInvenPopup)), View.Of(typeof(EquipSoulStonePopup))) },
			{ "HeroPlaceSolidarity.mg_SelectBtn", View.Slots(9) },
			{ "HeroPlaceSolidarity.mi_SetBtns", View.Slots(9) },
			{ "HeroPlaceSolidarity.mt_SetInCount", InBoxes("mt_SetInCount", 9) },
			{ "HeroPlaceSolidarity.mt_SlideSetInCount", InBoxes("mt_SlideSetInCount", 9) },
			{ "HeroPlaceSolidarity.mg_SelectSlotBtn", View.Slots(4) },
			{ "HeroPlaceSolidarity.mi_SlotBtns", View.Slots(4) },
			// the slot counts in the slot tabs (the side panel's and the slide bar's), hidden while the set tabs show
			{ "HeroPlaceSolidarity.mg_LeftSlotTab", new View { Hidden = true } },
			{ "HeroPlaceSolidarity.mg_SlotTab", new View { Hidden = true } },
			{ "HeroPlaceSolidarity.mt_SlotInCount", InTab("mg_LeftSlotTab", InBoxes("mt_SlotInCount", 4)) },
			{ "HeroPlaceSolidarity.mt_SlideSlotInCount", InTab("mg_SlotTab", InBoxes("mt_SlideSlotInCount", 4)) },
			{ "HeroPlaceSolidarity.mt_SetAbility", InBoxes("mt_SetAbility", 4) },
			{ "HeroPlaceSolidarity.mt_SetText", InBoxes("mt_SetText", 4) },
			{ "HeroPlaceSkill.m_HeroPlaceSkillCell", View.Slots(5) },
			// a skill's detail, shown by a tap on its cell, with its texts
			{ "HeroPlaceSkill.mg_SkillInfoPopup", new View { Hidden = true } },
			{ "HeroPlaceSkill.mt_SkillInfo", View.At("mg_SkillInfoPopup/mt_SkillInfo") },
			{ "HeroPlaceSkill.mt_SkillRealInfo", View.At("mg_SkillInfoPopup/mt_SkillRealInfo") },
			// a hero's detail: a frame and an icon for each of its five skills
			{ "HeroSummonPopup.mi_SkillFrame", View.Slots(5) },
			{ "HeroSummonPopup.mi_SkillIcon", View.Slots(5) },
			// its skill's detail, shown by a press on the skill, with its texts
			{ "HeroSummonPopup.mt_SkillInfo", View.At("mg_SkillInfoPopup/mt_SkillInfo") },
			{ "HeroSummonPopup.mt_SkillRealInfo", View.At("mg_SkillInfoPopup/mt_SkillRealInfo") },
			// a magic society row's six items (MakeItemCell.ItemSetting: each one's EventTrigger)
			{ "MakeItemCell.m_Items", View.Slots(MakeItem(), MakeItem(), MakeItem(), MakeItem(), MakeItem(), MakeItem()) },
			{ "MakeItemCell.mg_Select", View.Slots(6) },
			{ "MakeItemCell.mg_Lamp", View.Slots(6) },
			{ "MakeItemCell.m_ItemCanvasGroup", View.Slots(6) },
			{ "HeroPlaceSkillCell.msp_SkillUpImage", View.Slots(2) },
			{ "HeroSelectSortBtn.msp_BGsprite", View.Slots(2) },
			{ "MaterialInfo.msp_MaterialSelect", View.Slots(2) },
			// a compose's three material slots, each with what it shows of its material, a flying icon each onto the
			// picked slot of the material list (its five), and each list slot's effect for each material
			{ "MaterialInfo.mg_Materials", Rows("mg_Materials", null, 3) },
			{ "MaterialInfo.mg_MtNotifyIcon", Rows("mg_Materials", "mg_MtNotifyIcon", 3) },
			{ "MaterialInfo.mg_MtGetNorifyIcon", Rows("mg_Materials", "mg_MtGetNorifyIcon", 3) },
			{ "MaterialInfo.mi_MaterialIcon", Rows("mg_Materials", "mi_MaterialIcon", 3) },
			{ "MaterialInfo.mt_MaterialText", Rows("mg_Materials", "mt_MaterialText", 3, typeof(UIImageFont)) },
			{ "MaterialInfo.mt_MaterialNeedText", Rows("mg_Materials", "mt_MaterialNeedText", 3, typeof(UIImageFont)) },
			{ "MaterialInfo.mi_MaterialFrame", Rows("mg_Materials", "mi_MaterialFrame", 3) },
			{ "MaterialInfo.mi_MaterialSelectBG", Rows("mg_Materials", "mi_MaterialSelectBG", 3) },
			{ "MaterialInfo.mi_Eff", View.Slots(View.Of(typeof(RectPositionAnim), typeof(UnityEngine.UI.Image)), View.Of(typeof(RectPositionAnim), typeof(UnityEngine.UI.Image)), View.Of(typeof(RectPositionAnim), typeof(UnityEngine.UI.Image))) },
			{ "MaterialInfo.mg_EffPositions", View.Slots(5) },
			{ "EquipComposeEff.mg_InvenComposeSlot", View.Slots(5) },
			{ "EquipComposeEffData.mg_Eff", View.Slots(3) },
			{ "EquipComposeEffData.m_Pt1", View.Slots(3) },
			{ "EquipComposeEffData.m_Pt2", View.Slots(3) },
			{ "EquipComposeEffData.m_Pt3", View.Slots(3) },
			// the auto sell's icon and count of each BuyItem held (the item table's one)
			{ "InventoryAutoSellPopup.mi_ItemIcon", View.Slots(1) },
			{ "InventoryAutoSellPopup.mt_ItemCount", View.Slots(1) },
			{ "SlidingMenuBtn.msp_SubMenuBtn", View.Slots(2) },
			{ "SoulTowerHeroCell.msp_CellBG", View.Slots(2) },
			{ "TermsManager.mi_BtnSprite", View.Slots(2) },
			{ "EquipSoulStonePopup.mi_SetIcon", View.Slots(2) },
			{ "EquipSoulStonePopup.mt_SetName", InBoxes("mt_SetName", 2) },
			{ "SoulStoneInfo.mt_SetName", InBoxes("mt_SetName", 2) },
			{ "SoulStoneInvenPopup.mi_SetIcon", View.Slots(2) },
			{ "SoulStoneInvenPopup.mt_SetName", InBoxes("mt_SetName", 2) },
			// the reinforcement's sub option lines, and the one after them that tells of the next grade's new option
			{ "SoulStoneReinforcePopup.mt_SubOption", View.Slots(5) },
			// a soul stone's four sub options (ProtoSoulStone.subOption), a row each with its label
			{ "SoulStoneInvenPopup.mt_SubOptionObj", Rows("mt_SubOptionObj", null, 4) },
			{ "SoulStoneInvenPopup.mt_SubOption", Rows("mt_SubOptionObj", "mt_SubOption", 4) },
			{ "EquipSoulStonePopup.mt_SubOptionObj", Rows("mt_SubOptionObj", null, 4) },
			{ "EquipSoulStonePopup.mt_SubOption", Rows("mt_SubOptionObj", "mt_SubOption", 4) },
			{ "SoulStoneInfo.mt_SubOptionObj", Rows("mt_SubOptionObj", null, 4) },
			{ "SoulStoneInfo.mt_SubOption", Rows("mt_SubOptionObj", "mt_SubOption", 4) },
			{ "HeroViewPopup.mg_Backs", View.Slots(2) },
			{ "HeroViewPopup.mg_Views", View.Slots(View.At("mg_Views0"), View.At("mg_Views1")) },
			{ "HeroViewPopup.mt_Name", View.Slots(View.At("mg_Views0/mt_Name0"), View.At("mg_Views1/mt_Name1")) },
			{ "NineUnitUserTabManager.userTabs", View.Slots(9) },
			// the Golden Island's supporter slots, one for each of the three places its party of six leaves, each the hero
			// of its mercenary place
			{ "NineUnitGoldIslandInfo.supporterList", View.Slots(3) },
			{ "EpicTales.m_mercernaryHeroVnum", View.Slots(3) },
			{ "BattleMgr.m_HeroCharList", View.Slots(9) },
			{ "BattleMgr.m_EnemyCharList", View.Slots(15) },

			// labels that the code shows and hides through their parent
			// a town slot's grade box and time under its hero's icon, which a slot without a hero hides
			{ "ProductionItem.mt_Grade", View.At("mi_HeroIcon/mt_GradeBox/mt_Grade") },
			{ "ProductionItem.mt_Time", View.At("mi_HeroIcon/mt_Time") },
			{ "ProductionHeroCell.mt_Grade", InBox("mt_Grade") },
			{ "InventoryHeroCell.mt_HeroGrade", InBox("mt_HeroGrade") },
			{ "HeroPlaceFoodHero.mt_HeroGrade", InBox("mt_HeroGrade") },
			{ "ItemKindSetting.mt_HeroGrade", InBox("mt_HeroGrade") },
			{ "MinePopup.mt_HeroGrade", InBox("mt_HeroGrade") },
			{ "SoulStoneReinforcePopup.mt_LineMsg", InBox("mt_LineMsg") },
			{ "HeroPlaceOptionAbilityInfo.mt_Power", InBox("mt_Power") },
			{ "OptionPopup.localPushBg", InBox("localPushBg") },
			{ "BattleMgr.mt_BoxCntText", InBox("mt_BoxCntText") },
			{ "ItemCell.mt_EquipGrade", View.At("mg_EquipGrade/mt_EquipGrade") },
			{ "MenuBackBtnCanvas.mt_MenuName", View.At("mg_Obj/mt_MenuName") },
			{ "AllianceMenu.notiObj", View.At("notiObj") },
			{ "AllianceMenu.notiText", View.At("notiObj/notiText") },
			{ "AllianceMenu.notiInputField", View.At("notiObj/notiInputField") },
			{ "AllianceMenu.liveNotiInputField", View.At("notiObj/liveNotiInputField") },
			{ "AllianceMenu.notiBtn", View.At("notiObj/notiBtn") },
			{ "MineSubPopupCanvas.mt_Time", View.At("mg_Time/mt_Time") },
			// a sweep row's battle number, lord experience and gold, which its closing row hides
			{ "AutoBattleRewardCell.numObj", View.At("numObj") },
			{ "AutoBattleRewardCell.numText", View.At("numObj/numText") },
			{ "AutoBattleRewardCell.expText", View.At("expObj/expText") },
			{ "AutoBattleRewardCell.lordGoldText", View.At("lordGoldObj/lordGoldText") },
			{ "LogoSceneManager.mt_CheckStateText", View.At("mg_CheckUI/mt_CheckStateText") },
			{ "HeroStoryStageCell.rewardText", View.At("rewardBtnImage/rewardText") },
			{ "HeroStoryStageCell.battleText", View.At("battleBtnImage/battleText") },
			// a hero list cell's name in its base info, its tab's title in its tab and its soul stones in the avatar's info
			{ "SoulTowerHeroCell.mt_Title", View.At("mg_NotHaveTab/mt_Title") },
			{ "SoulTowerHeroCell.mt_HeroName", View.At("mg_BaseInfo/mt_HeroName") },
			{ "SoulTowerHeroCell.mg_NotHaveTab", View.At("mg_NotHaveTab") },
			{ "SoulTowerHeroCell.mg_BaseInfo", View.At("mg_BaseInfo") },
			{ "SoulTowerHeroCell.mt_StoneCount", View.At("mg_SubInfoAvatar/mt_StoneCount") },
			// a training slot's open price on its open button, its finish fee on its finish button, its hero's grade by its icon
			{ "TrainingSlotCell.gradeText", View.At("heroIconObj/gradeText") },
			{ "TrainingSlotCell.slotOpenBtnLabel", View.At("slotOpenBtn/slotOpenBtnLabel") },
			{ "TrainingSlotCell.slotOpenBtn", View.At("slotOpenBtn") },
			{ "TrainingSlotCell.nowCompleteLabel", View.At("nowCompleteBtn/nowCompleteLabel") },
			// the adventure's hero crowns, shown on the hero pages only
			{ "AdventureMenu.heroCrownNumText", View.At("heroCrownObj/heroCrownNumText") },
			{ "AdventureMenu.actHeroTitleName", View.At("actHeroCrownObj/actHeroTitleName") },
			{ "AdventureMenu.actHeroCrownNumText", View.At("actHeroCrownObj/actHeroCrownNumText") },

			// the abyss boss's rage bar starts empty
			{ "AbyssGageMgr.rageBar", new View { Values = new Dictionary<string, object> { { "Value", 0f }, { "NewValue", 0f } } } },

			// the battle's result: the win and loss cuts it plays (the adventure's on its reward child)
			{ "RewardUIMgr.battleLost", View.Of(typeof(Animation)) },
			{ "RewardUIMgr.battleAdventureWin", new View { Children = new Dictionary<string, View> { { "Battle_Reword", View.Of(typeof(Animation)) } } } },
			{ "RewardUIMgr.battleAdventureHeroWin", new View { Children = new Dictionary<string, View> { { "Battle_Reword", View.Of(typeof(Animation)) } } } },
			// a tab and an experience bar for each party slot (the bars' ends bring the buttons of a win); the tabs
			// have no race mark (a battle has no party popup to match races against)
			{ "RewardUIMgr.userTabs", View.Slots(ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab()) },
			{ "RewardUIMgr.expObj", View.Slots(9) },
			{ "RewardHeroStoryWin.heroList", View.Slots(ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab(), ResultTab()) },
			// the result screen, hidden until the battle ends; the titles of a win and of a loss
			{ "BattleMgr.rewardUIMgr", new View { Hidden = true } },
			{ "RewardUIMgr.winText", View.Value("text", "VICTORY") },
			{ "RewardUIMgr.loseText", View.Value("text", "DEFEAT") },
			// its buttons, each the end button of its kind (back: to the menu of the stage's mode)
			{ "RewardUIMgr.homeBtn", EndButton(eRewardEndType.Home) },
			{ "RewardUIMgr.worldMapBtn", EndButton(eRewardEndType.WorldMap) },
			{ "RewardUIMgr.replayBtn", EndButton(eRewardEndType.Replay) },
			{ "RewardUIMgr.backBtn", EndButton(eRewardEndType.Replay) },
			{ "RewardUIMgr.nextStageBtn", EndButton(eRewardEndType.NextStage) },
			// the training button, shown by the game only after a loss
			{ "RewardUIMgr.trainingBtn", new View { Scripts = new Type[] { typeof(RewardEndBtn) }, Hidden = true,
				Values = new Dictionary<string, object> { { "rewardEndType", eRewardEndType.Training } } } },
			// the Golden Island's result, with its own end button (back to the Golden Island, as for a replay)
			{ "RewardUIMgr.goldenIslandWin", new View { Children = new Dictionary<string, View> { { "EndBtn", EndButton(eRewardEndType.Replay) } } } },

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
