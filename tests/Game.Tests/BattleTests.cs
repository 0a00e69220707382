using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests : IDisposable
	{
		const int c_HeroVnum = 99;
		const int c_MonsterVnum = 5099;

		readonly List<GameObject> m_Scene = new List<GameObject>();

		GameObject NewObject(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			m_Scene.Add(go);
			return go;
		}

		// The battle leaves the scene when the test ends.
		public void Dispose()
		{
			for (int i = 0; i < m_Scene.Count; i++)
				UnityEngine.Object.DestroyImmediate(m_Scene[i]);
			BattleMgr.s_Instance = null;
			EpicTales.s_Instance = null;
		}

		// The tables a battle reads: one hero and one monster, each with a basic attack and an
		// AUTO2 skill in slot 0.
		void MakeTables()
		{
			GameObject go = NewObject("EpicTales", false);
			EpicTales.s_Instance = go.AddComponent<EpicTales>();
			EpicTales.s_Instance.m_mercernaryHeroVnum = new int[0];
			EpicTales.s_Instance.stageInfo.stageType = eStageType.Arena;

			ProtoDataMgr proto = NewObject("ProtoDataMgr", false).AddComponent<ProtoDataMgr>();
			EpicTales.s_Instance.m_protoDataMgr = proto;
			proto.skillLevelElementDic[0] = new SkillLevelElement();

			foreach (int vnum in new[] { c_HeroVnum, c_MonsterVnum })
			{
				HeroElement element = new HeroElement();
				element.heroID = vnum;
				element.attackRange = 2f;
				proto.heroElementDic[vnum] = element;

				SkillElement auto2 = new SkillElement();
				auto2.skillType = (int)eSkillType.AUTO2;
				auto2.skillCoolTime = 5f;
				SkillTableElement table = new SkillTableElement();
				table.skillElement.Add(auto2);
				proto.skillTableElementDic[vnum] = table;
			}

			// The ring prefab under each monster is drawn by a renderer.
			GameObject ring = (GameObject)Resources.Load("Prefabs/Battle/Char_Ring");
			if (ring.GetComponent<MeshRenderer>() == null)
				ring.AddComponent<MeshRenderer>();
		}

		BattleMgr MakeBattle()
		{
			MakeTables();
			BattleMgr battle = NewObject("BattleMgr", false).AddComponent<BattleMgr>();
			BattleMgr.s_Instance = battle;
			battle.arrPlayerList = new List<CharObj>();
			battle.arrMonsterList = new List<CharObj>();
			battle.m_HeroCharList = new CharObj[1];
			battle.m_EnemyCharList = new CharObj[1];
			battle.victoryPoints = new List<GameObject> { NewObject("VictoryPoint", true) };
			battle.bSimulation = true;
			battle.fRoundTime = 60f;
			// The fade-in leaves the battle ready.
			typeof(BattleMgr).GetField("m_GameState", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(battle, eGameState.eREADY);
			return battle;
		}

		// The characters start on the next frame; the first check after that starts the play.
		static void Play(BattleMgr battle)
		{
			EngineHost.RunFrame(0.02f);
			battle.CheckGameState();
			Assert.True(battle.IsPlaying());
		}

		T MakeChar<T>(int vnum, int objType, float hp, float attack) where T : CharObj
		{
			// Set up as the prefab holds it, then put in the scene.
			GameObject go = NewObject("Hero_Test" + vnum, false);
			go.AddComponent<RuntimeAnimAdder>();
			T charObj = go.AddComponent<T>();
			charObj.m_iVnum = vnum;
			charObj.baseObj = new BaseObj(vnum);
			charObj.baseObj.m_iObjType = objType;
			charObj.baseObj.m_iGrade = 1;
			charObj.baseObj.m_iUpgrade = 5;
			charObj.baseObj.heroStatus.HitPoint = hp;
			charObj.baseObj.heroStatus.AttackDamage = attack;
			charObj.baseObj.heroStatus.Hit = 100f;
			go.SetActive(true);
			charObj.InitCharacter();
			if (objType == 0)
				BattleMgr.s_Instance.m_HeroCharList[0] = charObj;
			else
				BattleMgr.s_Instance.m_EnemyCharList[0] = charObj;
			return charObj;
		}

		static void RunSeconds(float seconds)
		{
			for (float t = 0f; t < seconds; t += 0.1f)
				EngineHost.RunFrame(0.1f);
		}

		// Daeho's AUTO2 hits for its skill damage through the target's resistance and silences the
		// target for val[2] seconds at level val[1]; the silence ends on its own.
		[Fact]
		public void SkillHitDamagesAndItsSilenceRunsOut()
		{
			BattleMgr battle = MakeBattle();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			monster.baseObj.heroStatus.Resistance = 100f;
			Play(battle);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.skillinfo.damage = 300f;
			auto2.skillinfo.val[1] = 300f;
			auto2.skillinfo.val[2] = 2f;
			auto2.objList.Add(monster);

			daeho.SkillProcess(auto2, 0);

			// 300 damage against 100 resistance from a level 1 caster: 300 * 110 / 210.
			Assert.Equal(1000f - Mathf.Round(300f * 110f / 210f), monster.Hp);
			Assert.Contains(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.True(monster.AskUsingSkill);

			RunSeconds(1f);
			Assert.True(monster.fSilenceTime > 0f);

			RunSeconds(1.5f);
			Assert.DoesNotContain(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.Equal(0f, monster.fSilenceTime);
		}

		// A silence that the target resists is not put on it: the level is far below its
		// resistance level.
		[Fact]
		public void ResistedSilenceIsNotApplied()
		{
			BattleMgr battle = MakeBattle();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			monster.AddedEffectResistLevel = 150f;
			Play(battle);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.skillinfo.damage = 300f;
			auto2.skillinfo.val[1] = 1f;
			auto2.skillinfo.val[2] = 2f;
			auto2.objList.Add(monster);

			daeho.SkillProcess(auto2, 0);

			Assert.True(monster.Hp < 1000f);
			Assert.DoesNotContain(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.False(monster.AskUsingSkill);
		}

		// The heroes kill the last monster: the stage is cleared with three stars.
		[Fact]
		public void BattleEndsInVictoryWhenEveryMonsterDies()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 5000f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 100f, 10f);
			Play(battle);

			hero.SetAttackHit(new List<CharObj> { monster }, hero.baseObj.attackSlot);

			Assert.True(monster.IsDead());
			Assert.True(battle.IsAllEnemyDead());
			Assert.Equal(3, battle.GetClearStar());
			battle.CheckGameState();
			Assert.True(battle.IsClear());
		}

		// The monster kills the last hero: the battle is lost and no star is given.
		[Fact]
		public void BattleEndsInDefeatWhenEveryHeroDies()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 100f, 10f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 5000f);
			Play(battle);

			monster.SetAttackHit(new List<CharObj> { hero }, monster.baseObj.attackSlot);

			Assert.True(hero.IsDead());
			Assert.True(battle.IsAllHeroDead());
			Assert.Equal(0, battle.GetClearStar(true));
			battle.CheckGameState();
			Assert.True(battle.IsGameOver());
			Assert.False(battle.IsClear());
		}
	}
}
