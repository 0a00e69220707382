using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataTests
	{
		static T NewComponent<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		// What one error check writes to the console for a code (DBG.LogError goes to the error
		// stream, DBG.Log to the output).
		static string LogOf(Func<sbyte, bool> check, sbyte code, bool expected)
		{
			return TestGame.ConsoleOf(() => Assert.Equal(expected, check(code)));
		}

		// The codes as the server sends them: the post and friend logs name each code's number, and
		// the guild check shares the retry (125) and DB (102) codes with them. Success alone returns
		// true; a code only the UI branch takes (104, the daily reset) is logged as its number.
		[Fact]
		public void ServerResultCodesTakeTheirBranchWithoutUI()
		{
			UIManager.s_Instance = null;
			EpicTales et = NewComponent<EpicTales>();

			Assert.Equal("", LogOf(et.PostErrorCheck, 0, true));
			Assert.Contains("우편이 존재하지 않습니다. (error code: 5)", LogOf(et.PostErrorCheck, 5, false));
			Assert.Contains("우편 정보가 잘못되었습니다. (error code: 99)", LogOf(et.PostErrorCheck, 99, false));
			Assert.Contains("잠시 후 다시 시도해주십시오. (error code: 125)", LogOf(et.PostErrorCheck, 125, false));
			Assert.Contains("서버 에러입니다. (error code: 103)", LogOf(et.PostErrorCheck, 103, false));

			Assert.Equal("", LogOf(et.FriendErrorCheck, 0, true));
			Assert.Contains("이미 친구입니다. (error code: 1)", LogOf(et.FriendErrorCheck, 1, false));
			Assert.Contains("더 이상 우정포인트를 받을 수 없습니다. (error code: 15)", LogOf(et.FriendErrorCheck, 15, false));
			Assert.Contains("잠시 후 다시 시도해주십시오. (error code: 125)", LogOf(et.FriendErrorCheck, 125, false));

			Assert.Equal("", LogOf(et.GuildErrorCheck, 0, true));
			Assert.Contains("잠시 후 다시 시도해주십시오. (error code: 125)", LogOf(et.GuildErrorCheck, 125, false));
			Assert.Contains("DB 에러입니다. (error code: 102)", LogOf(et.GuildErrorCheck, 102, false));
			Assert.Equal("104", LogOf(et.GuildErrorCheck, 104, false).Trim());
		}

		// A hero's notices as InfoNotifyData rebuilds them after each change: an equipment
		// reinforce while the next step's materials and gold are held, a grade-up once every step
		// is used, a skill level-up only in a slot the hero's upgrade has opened and with points left.
		[Fact]
		public void HeroNotifyFollowsMaterialsGoldAndOpenSlots()
		{
			const int hero = 7, material = 501, sword = 301, shield = 302, nextShield = 303;
			EpicTales et = EpicTales.s_Instance = NewComponent<EpicTales>();
			ProtoDataMgr proto = et.m_protoDataMgr = NewComponent<ProtoDataMgr>();
			proto.heroElementDic[hero] = new HeroElement();
			proto.heroGradeMaterial.AddRange(new[] { 10, 10, 10 });
			proto.heroGradeGold.AddRange(new[] { 0, 0, 0 });
			SkillTableElement skills = new SkillTableElement();
			for (int i = 0; i < 2; i++)
			{
				skills.skillElement.Add(new SkillElement());
				SkillLevelElement levels = new SkillLevelElement();
				levels.skillReqLevel.AddRange(new[] { 0, 0, 5 });
				levels.skillGold.AddRange(new[] { 0, 0, 50 });
				proto.skillLevelElementDic[i] = levels;
			}
			proto.skillTableElementDic[hero] = skills;
			ItemElement item = new ItemElement();
			item.ItemId = material;
			proto.itemElementDic[material] = item;
			EquipReinforcementGoldElement gold = new EquipReinforcementGoldElement();
			gold.reinforcementGold.Add(100);
			proto.equipReinforcementGoldElementDic[2] = gold;
			proto.equipElementDic[nextShield] = new EquipElement();

			BaseObj bo = new BaseObj(hero);
			bo.m_iGrade = 1;
			bo.m_iUpgrade = 1;
			bo.m_iHeroLevel = 5;
			EquipUpgradeMaterial step = new EquipUpgradeMaterial();
			ItemMakeInfo need = new ItemMakeInfo();
			need.materialID = material;
			need.quantity = 2;
			step.EquipUpgradeMaterialList.Add(need);
			bo.equipSlot[0].Vnum = sword;
			bo.equipSlot[0].equipElement.EquipGrade = 2;
			bo.equipSlot[0].equipElement.EquipUpgradeInfoList.Add(step);
			bo.equipSlot[1].Vnum = shield;
			bo.equipSlot[1].equipElement.EquipParentID = nextShield;
			et.baseObjDic[hero] = bo;
			ProtoItem held = new ProtoItem(material);
			held.Count = 2;
			et.itemInven[material] = held;
			et.m_iGold = 100;
			et.m_iSkillPoint = 1;

			et.m_InfoNotifyData.setNotify(hero);
			ProtoHeroNotify notify = et.m_InfoNotifyData.getProtoHeroNotify(hero);
			Assert.Equal(new[] { true, false, false, false, false }, notify.getState(NotifyType_e.EquipUpgrade));
			Assert.Equal(new[] { false, true, false, false, false }, notify.getState(NotifyType_e.EquipGradeUp));
			Assert.Equal(new[] { true, false, false, false, false }, notify.getState(NotifyType_e.SkillLevelUp));

			held.Count = 1;
			et.m_iSkillPoint = 0;
			notify = et.m_InfoNotifyData.getProtoHeroNotify(hero);
			Assert.False(notify.getState(NotifyType_e.EquipUpgrade)[0]);
			Assert.False(notify.getState(NotifyType_e.SkillLevelUp)[0]);
			Assert.True(et.m_InfoNotifyData.getHeroAllNotify(hero));

			held.Count = 2;
			et.m_iGold = 99;
			et.m_InfoNotifyData.setNotify(hero);
			Assert.False(et.m_InfoNotifyData.getProtoHeroNotify(hero).getState(NotifyType_e.EquipUpgrade)[0]);
		}
		// Callers pass (int)Translation.s_Instance.m_LocalizationType, so eLangType must carry the
		// eLocalizationType numbers: only a Korean player's name is held to Hangul and ASCII.
		[Fact]
		public void NameCheckerRestrictsTheAlphabetOnlyForKorean()
		{
			Assert.False(NameChecker.HasSpecialChar("용사abc1", (int)eLocalizationType.KOREAN_0));
			Assert.True(NameChecker.HasSpecialChar("勇者abc", (int)eLocalizationType.KOREAN_0));
			Assert.False(NameChecker.HasSpecialChar("勇者abc", (int)eLocalizationType.ENGLISH_1));
			Assert.True(NameChecker.HasSpecialChar("a b", (int)eLocalizationType.NONE));
		}

		[Fact]
		public void ItemElementsSortByGradeHighestFirstThenById()
		{
			List<ItemElement> items = new List<ItemElement>();
			int[,] rows = { { 30, 1 }, { 10, 3 }, { 20, 3 }, { 40, 2 } };
			for (int i = 0; i < rows.GetLength(0); i++)
			{
				ItemElement e = new ItemElement();
				e.ItemId = rows[i, 0];
				e.ItemGrade = rows[i, 1];
				items.Add(e);
			}

			items.Sort(new SortGradeItemElement());

			Assert.Equal(new[] { 10, 20, 40, 30 }, items.ConvertAll(e => e.ItemId).ToArray());
		}

		// The game's start reads its tables from the shipped data files: the prefab built from
		// PlanData/ProtoDataMgr and the others, copied by LoadMgrData, holds the first start's rows.
		[Fact]
		public void TheStartLoadsTheShippedTables()
		{
			GameServer.WebServer web = new GameServer.WebServer(1, 1);
			web.Start();
			try
			{
				TestGame.Start();
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance != null && EpicTales.s_Instance.baseObjDic.Count != 0));

				EpicTales et = EpicTales.s_Instance;
				DialogueData first = et.m_protoDialogueMgr.dialogueElementDic[10].dialogueDataList[0];
				Assert.NotEqual("", Translation.GetStr(first.dialogueDescID));
				Assert.EndsWith("/Obj_Dason", et.m_protoDataMgr.heroElementDic[1].prefabPath);
				Assert.Equal(et.m_protoDataMgr.heroElementDic[1].equipSlot1, et.baseObjDic[1].equipSlot[0].Vnum);
				// no dialogue line or lord memory name is a numbered placeholder ("안내 90")
				foreach (DialogueElement dialogue in et.m_protoDialogueMgr.dialogueElementDic.Values)
					Assert.DoesNotMatch(@" \d+$", Translation.GetStr(dialogue.dialogueDataList[0].dialogueDescID));
				foreach (MemoryElement memory in et.m_protoLordMemoryMgr.lordMemoryElementDic.Values)
					Assert.All(memory.memoryDataList, data => Assert.DoesNotMatch(@" \d+$", Translation.GetStr(data.dialogueNameID)));
				// each translation id that the code asks for by its number has words, also where the number is
				// handed to NowTrainingComletePopup.SettingPopup, which passes its last parameter to GetStr
				string src = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "src");
				foreach (string file in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories))
				{
					foreach (System.Text.RegularExpressions.Match id in System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), @"Translation\.\s*GetStr\s*\(\s*(\d+)\s*\)|SettingPopup\s*\([^,()]+,[^,()]+,\s*(\d+)\s*\)"))
					{
						string number = id.Groups[1].Success ? id.Groups[1].Value : id.Groups[2].Value;
						Assert.True(Translation.GetStr(int.Parse(number)) != "", Path.GetFileName(file) + " asks for " + number);
					}
				}
			}
			finally
			{
				web.Stop();
			}
		}
	}
}
