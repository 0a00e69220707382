/*
 * Spawns hero characters for a battle, replaces dead heroes mid-fight, refills enemy waves, runs
 * the tutorial skill prompts and handles the end of abyss boss fights. The first SpawnHeroCharObj
 * overload makes a new instance from a cached or loaded prototype. The second reuses an object
 * already held in respawnHeros, and RequestNewHero uses it to swap a dead hero for the next queued
 * mercenary. Both overloads attach animation clips, call InitCharacter, then build an HP HUD and a
 * buff widget that point back to the character. Most methods read and write shared state on
 * EpicTales.s_Instance (hero and enemy info arrays, stage info) together with this class's hero
 * and enemy lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class BattleMgr : MonoBehaviour
{
	/// <summary>
	/// Returns null when the hero slot is empty, vnum is not positive, the slot has no heroElement,
	/// or no prototype is found. Otherwise it returns the CharObj on a new instance. The prototype
	/// comes from charChachedDic when cached, else from the proto data manager. index must be valid
	/// for m_battleHeroInfo and for the spawn-point array of the stage type.
	/// </summary>
	private CharObj SpawnHeroCharObj(int vnum, int index)
	{
		float startTime = TimeManager.realtimeSinceStartup;
		if (EpicTales.s_Instance.m_battleHeroInfo[index] == null)
		{
			return null;
		}
		if (vnum <= 0)
		{
			return null;
		}
		if (EpicTales.s_Instance.m_battleHeroInfo[index].heroElement == null)
		{
			return null;
		}
		float loadStartTime = TimeManager.realtimeSinceStartup;
		CharObj charObj = null;
		if (this.charChachedDic.ContainsKey(vnum))
		{
			charObj = this.charChachedDic[vnum];
		}
		else
		{
			charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(vnum);
		}
		DBG.Log(new object[]
		{
			"GetCharObj End totalSec " + (charObj != null ? charObj.name : "null") + " : " + (TimeManager.realtimeSinceStartup - loadStartTime)
		});
		if (charObj == null)
		{
			return null;
		}
		GameObject gameObject = null;
		// Abyss stages place heroes on abyssHeroPoints; every other stage uses testAllyPoints,
		// indexed by the same slot.
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
		{
			gameObject = (UnityEngine.Object.Instantiate(charObj.gameObject, this.abyssHeroPoints[index].transform.position, charObj.gameObject.transform.rotation) as GameObject);
		}
		else
		{
			float instantiateStartTime = TimeManager.realtimeSinceStartup;
			gameObject = (UnityEngine.Object.Instantiate(charObj.gameObject, this.testAllyPoints[index].transform.position, charObj.gameObject.transform.rotation) as GameObject);
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands && this.globalParent != null)
			{
				gameObject.transform.SetParent(this.globalParent.transform);
			}
			DBG.Log(new object[]
			{
				"Instantiate Hero End totalSec " + charObj.name + " : " + (TimeManager.realtimeSinceStartup - instantiateStartTime)
			});
		}
		CharObj component = gameObject.GetComponent<CharObj>();
		// Setting localRotation replaces the prototype rotation given to Instantiate, so every
		// hero faces a fixed 90° yaw.
		component.gameObject.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		RuntimeAnimAdder component2 = gameObject.GetComponent<RuntimeAnimAdder>();
		if (this.globalParent != null)
		{
			component.transform.SetParent(this.globalParent.transform);
		}
		component.baseObj = EpicTales.s_Instance.m_battleHeroInfo[index];
		// Clips are found by the prototype's GameObject name unless the instance sets aniPath;
		// with aniPath "X" a player loads from "Characters/Player/X".
		string name = charObj.gameObject.name;
		if (string.IsNullOrEmpty(component.aniPath) == false)
		{
			name = component.aniPath;
		}
		// The folder depends on baseObj's character type, so baseObj must be assigned before this
		// branch.
		if (component.baseObj.IsCharType() == eCharType.Monster)
		{
			component.animNameList = component2.AddClipsFromResources("Characters/monster/" + name, name);
		}
		else
		{
			component.animNameList = component2.AddClipsFromResources("Characters/Player/" + name, name);
		}
		// InitCharacter runs only after baseObj and animNameList are set.
		component.InitCharacter();
		// Each character gets its own HUD cloned from the hudText template, placed under
		// hudHpCanvas with zero local offset and unit scale; the HUD and character hold references
		// to each other.
		HudMgr tmpHud = UnityEngine.Object.Instantiate<GameObject>(this.hudText.gameObject).GetComponent<HudMgr>();
		tmpHud.gameObject.transform.SetParent(this.hudHpCanvas.gameObject.transform);
		tmpHud.gameObject.transform.localPosition = Vector3.zero;
		tmpHud.gameObject.transform.localScale = Vector3.one;
		tmpHud.charObj = component;
		component.myHud = tmpHud;
		// The buff widget follows the same clone, parent and cross-link pattern, under
		// hudBuffCanvas.
		BuffMgr tmpBuff = UnityEngine.Object.Instantiate<GameObject>(this.buffMgr.gameObject).GetComponent<BuffMgr>();
		tmpBuff.gameObject.transform.SetParent(this.hudBuffCanvas.gameObject.transform);
		tmpBuff.gameObject.transform.localPosition = Vector3.zero;
		tmpBuff.gameObject.transform.localScale = Vector3.one;
		tmpBuff.charObj = component;
		component.myBuff = tmpBuff;
		DBG.LogWarning(new object[]
		{
			"HeroInfo End totalSec " + component.name + " : " + (TimeManager.realtimeSinceStartup - startTime)
		});
		return component;
	}

	/// <summary>
	/// Does not instantiate: it takes the first object in respawnHeros whose m_iVnum equals vnum,
	/// moves it to pos and activates it. The prototype used for rotation and the name is
	/// charChachedDic[vnum], else charChachedDic[vnum + 2000]. For example, an uncached vnum 105
	/// reads key 2105. One of those keys must exist, and respawnHeros must hold a matching object.
	/// </summary>
	private CharObj SpawnHeroCharObj(int vnum, int index, Vector3 pos)
	{
		float startTime = TimeManager.realtimeSinceStartup;
		if (vnum <= 0)
		{
			return null;
		}
		CharObj charObj = null;
		if (this.charChachedDic.ContainsKey(vnum))
		{
			charObj = this.charChachedDic[vnum];
		}
		else
		{
			charObj = this.charChachedDic[vnum + 2000];
		}
		
		CharObj charObj2 = null;
		float instantiateStartTime = TimeManager.realtimeSinceStartup;
		for (int i = 0; i < this.respawnHeros.Count; i++)
		{
			if (this.respawnHeros[i].m_iVnum == vnum)
			{
				charObj2 = this.respawnHeros[i];
				break;
			}
		}
		charObj2.transform.position = pos;
		charObj2.transform.rotation = charObj.gameObject.transform.rotation;
		DBG.Log(new object[]
		{
			"Instantiate Hero End totalSec " + charObj.name + " : " + (TimeManager.realtimeSinceStartup - instantiateStartTime)
		});
		// This overrides the rotation copied from the prototype just above, matching the fixed
		// facing of fresh spawns.
		charObj2.gameObject.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		RuntimeAnimAdder component = charObj2.GetComponent<RuntimeAnimAdder>();
		charObj2.baseObj = EpicTales.s_Instance.m_battleHeroInfo[index];
		string name = charObj.gameObject.name;
		if (string.IsNullOrEmpty(charObj2.aniPath) == false)
		{
			name = charObj2.aniPath;
		}
		if (charObj2.baseObj.IsCharType() == eCharType.Monster)
		{
			charObj2.animNameList = component.AddClipsFromResources("Characters/monster/" + name, name);
		}
		else
		{
			charObj2.animNameList = component.AddClipsFromResources("Characters/Player/" + name, name);
		}
		// The pooled object is activated before InitCharacter so the character starts in an active
		// state.
		charObj2.gameObject.SetActive(true);
		charObj2.InitCharacter();
		float hudStartTime = TimeManager.realtimeSinceStartup;
		HudMgr tmpHud = UnityEngine.Object.Instantiate<GameObject>(this.hudText.gameObject).GetComponent<HudMgr>();
		tmpHud.gameObject.transform.SetParent(this.hudHpCanvas.gameObject.transform);
		tmpHud.gameObject.transform.localPosition = Vector3.zero;
		tmpHud.gameObject.transform.localScale = Vector3.one;
		tmpHud.charObj = charObj2;
		charObj2.myHud = tmpHud;
		BuffMgr tmpBuff = UnityEngine.Object.Instantiate<GameObject>(this.buffMgr.gameObject).GetComponent<BuffMgr>();
		tmpBuff.gameObject.transform.SetParent(this.hudBuffCanvas.gameObject.transform);
		tmpBuff.gameObject.transform.localPosition = Vector3.zero;
		tmpBuff.gameObject.transform.localScale = Vector3.one;
		tmpBuff.charObj = charObj2;
		charObj2.myBuff = tmpBuff;
		DBG.Log(new object[]
		{
			"HudMgr BuffMgr Hero End totalSec " + charObj.name + " : " + (TimeManager.realtimeSinceStartup - hudStartTime)
		});
		DBG.Log(new object[]
		{
			"HeroInfo End totalSec " + charObj2.name + " : " + (TimeManager.realtimeSinceStartup - startTime)
		});
		return charObj2;
	}

	/// <summary>
	/// On GoldenIslands only the dead-monster counter moves. Otherwise enemy slots are handled in
	/// blocks of 15 starting at 15 + 15*iDead. For example, iDead 0 covers slots 15–29 and iDead 1
	/// covers slots 30–44. Each valid slot's existing enemy object is moved to dungeonEnemyPoints[i
	/// - num], which runs 0–14. Its slot index is then queued in respawnBufferQueue.
	/// </summary>
	public void MonsterSpawn(int iDead)
	{
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
		{
			this.daedMonsterCount++;
			return;
		}
		int num = 15 + 15 * iDead;
		for (int i = num; i < 15 + num; i++)
		{
			if (EpicTales.s_Instance.m_battleEnemyInfo[i] != null)
			{
				if (EpicTales.s_Instance.m_battleEnemyInfo[i].m_iVnum > 0)
				{
					if (EpicTales.s_Instance.m_battleEnemyInfo[i].heroElement != null)
					{
						this.m_EnemyCharInfo[i].transform.position = this.dungeonEnemyPoints[i - num].transform.position;
						this.respawnBufferQueue.Enqueue(i);
					}
				}
			}
		}
		
		// In round 0 of the tutorial, the first two refills each schedule a skill prompt. After
		// wave 0 it targets hero slot 5 with dialogue 2 and arrow x -215. After wave 1 it targets
		// slot 4 with dialogue 3 and arrow x 75.
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
		{
			if (this.roundCount == 0 && iDead == 0)
			{
				base.StartCoroutine(this.StartTutorialSkill(3.5f, 2, 5, -215f));
			}
			else if (this.roundCount == 0 && iDead == 1)
			{
				base.StartCoroutine(this.StartTutorialSkill(5f, 3, 4, 75f));
			}
		}
	}

	/// <summary>
	/// Takes the first nonzero mercenary vnum and zeroes it so it is not handed out twice; returns
	/// at once when none are left.
	/// </summary>
	public void RequestNewHero(int deadHeroVnum)
	{
		int num = 0;
		for (int i = 0; i < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; i++)
		{
			if (EpicTales.s_Instance.m_mercernaryHeroVnum[i] != 0)
			{
				num = EpicTales.s_Instance.m_mercernaryHeroVnum[i];
				EpicTales.s_Instance.m_mercernaryHeroVnum[i] = 0;
				break;
			}
		}
		if (num == 0)
		{
			return;
		}
		// If no slot holds deadHeroVnum, slot 0 and the origin stay as defaults.
		int num2 = 0;
		Vector3 vector = Vector3.zero;
		for (int j = 0; j < EpicTales.s_Instance.m_battleHeroInfo.Length; j++)
		{
			if (EpicTales.s_Instance.m_battleHeroInfo[j] != null)
			{
				// While playing, the new hero appears where the dead one stands. After a round
				// clear, it appears on that slot's ally spawn point.
				if (this.m_GameState == eGameState.ePLAYING)
				{
					if (EpicTales.s_Instance.m_battleHeroInfo[j].m_iVnum == deadHeroVnum)
					{
						num2 = j;
						vector = this.m_HeroCharList[j].transform.position;
						break;
					}
				}
				else if (this.m_GameState == eGameState.eROUNDCLEAR)
				{
					if (EpicTales.s_Instance.m_battleHeroInfo[j].m_iVnum == deadHeroVnum)
					{
						num2 = j;
						vector = this.testAllyPoints[j].transform.position;
						break;
					}
				}
			}
		}
		// The slot gets the mercenary's base object from baseObjDic, with the stats from
		// heroStatDic applied, before the respawn overload reads it.
		ProtoAbility charStat = EpicTales.s_Instance.heroStatDic[num];
		EpicTales.s_Instance.m_battleHeroInfo[num2] = EpicTales.s_Instance.baseObjDic[num];
		EpicTales.s_Instance.m_battleHeroInfo[num2].SetServerUpdateCharStat(charStat);
		CharObj charObj = this.SpawnHeroCharObj(EpicTales.s_Instance.m_battleHeroInfo[num2].m_iVnum, num2, vector);
		if (charObj != null)
		{
			charObj.CreateVFX("Skill/GoldenIsland_Player_Ray", 2f, false);
			// On success the list entry is replaced and the invincibility buff is cast. Skill
			// buttons are re-enabled, and MP bars are shown only for heroes with grade above 0.
			this.m_HeroCharList[num2] = charObj;
			RespawnInvicibleBuff.CastBuffTo(null, charObj);
			this.SetButton(true);
			SkillUIMgr skillUIMgr = this.skillUIMgrList[num2];
			for (int k = 0; k < skillUIMgr.skillBtn.Length; k++)
			{
				if (skillUIMgr.skillBtn[k].mpBar != null && charObj.baseObj.m_iGrade > 0)
				{
					skillUIMgr.skillBtn[k].mpBar.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// First waits time seconds. It then polls each frame until the hero at idx is not running, so
	/// the prompt does not interrupt movement. Once stopped, the hero is flagged for the tutorial
	/// skill, and its mana and the bar are filled when skill button 1 has an MP bar.
	/// </summary>
	private IEnumerator StartTutorialSkill(float time, int tutoIdx, int idx, float pos)
	{
		yield return new WaitForSeconds(time);
		for (;;)
		{
			yield return null;
			if (this.m_HeroCharList[idx].IsRun() == false)
			{
				this.m_HeroCharList[idx].bTutoSkill = true;
				if (this.skillUIMgrList[idx].skillBtn[1].mpBar != null)
				{
					this.m_HeroCharList[idx].ManaPoint = this.m_HeroCharList[idx].MaxManaPoint;
					this.skillUIMgrList[idx].skillBtn[1].mpBar.Value = 1f;
				}
				break;
			}
		}
		// Shows dialogue tutoIdx and blocks until the tutorial manager reports the dialogue ended
		// before pointing the arrow.
		EpicTales.s_Instance.tutorialMgr.SetDialogueData(tutoIdx, true);
		while (EpicTales.s_Instance.tutorialMgr.dialogueEnd == false)
		{
			yield return null;
		}
		// Only the arrow's x changes; y and z keep their current local values.
		this.tutorialArrow.transform.localPosition = new Vector3(pos, this.tutorialArrow.transform.localPosition.y, this.tutorialArrow.transform.localPosition.z);
		this.tutorialArrow.SetActive(true);
		// The hint text is chosen by hero slot; other slots leave the frame's text unchanged.
		if (idx == 5)
		{
			this.tutorialFrame.SetText(Translation.GetStr(373), 0.5f);
		}
		else if (idx == 4)
		{
			this.tutorialFrame.SetText(Translation.GetStr(374), 0.5f);
		}
		else if (idx == 2)
		{
			this.tutorialFrame.SetText(Translation.GetStr(375), 0.5f);
		}
		this.tutorialFrame.gameObject.SetActive(true);
		// With tutoIdx 5, after 0.1 s every living hero gets mana equal to hero idx's
		// MaxManaPoint. It then waits c_STOPTIME_WHEN_READY and shows three messages for 2 s each.
		if (tutoIdx == 5)
		{
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < this.m_HeroCharList.Length; i++)
			{
				if (this.m_HeroCharList[i] != null)
				{
					if (this.m_HeroCharList[i].IsDead() == false)
					{
						this.m_HeroCharList[i].ManaPoint = this.m_HeroCharList[idx].MaxManaPoint;
					}
				}
			}
			yield return new WaitForSeconds(c_STOPTIME_WHEN_READY);
			this.tutorialFrame.SetText(Translation.GetStr(376), 0.5f);
			this.tutorialFrame.gameObject.SetActive(true);
			yield return new WaitForSeconds(2f);
			this.tutorialFrame.gameObject.SetActive(false);
			this.tutorialFrame.SetText(Translation.GetStr(377), 0.5f);
			this.tutorialFrame.gameObject.SetActive(true);
			yield return new WaitForSeconds(2f);
			this.tutorialFrame.gameObject.SetActive(false);
			this.tutorialFrame.SetText(Translation.GetStr(378), 0.5f);
			this.tutorialFrame.gameObject.SetActive(true);
			yield return new WaitForSeconds(2f);
			this.tutorialFrame.gameObject.SetActive(false);
		}
		yield break;
	}

	/// <summary>
	/// Records the first-time flag before loading the main scene, so that step is done before the
	/// scene loads.
	/// </summary>
	public void EndTutorial()
	{
		EpicTales.s_Instance.SetFirstTimeExperience("N04_TutoBattle");
		SceneDefine.LoadScene("MainScene");
	}

	/// <summary>
	/// The abyss boss lives in enemy slot 0. It is activated, registered in m_EnemyCharList and
	/// initialised, with a 3-second ready time.
	/// </summary>
	public void InitAbyssBoss()
	{
		EpicTales.s_Instance.m_audioBoxMgr.StopUISound();
		this.beforeSpeedBattle();
		this.m_fReadyTime = 3f;
		this.m_EnemyCharInfo[0].gameObject.SetActive(true);
		this.m_EnemyCharList[0] = this.m_EnemyCharInfo[0];
		this.m_EnemyCharList[0].InitCharacter();
	}

	/// <summary>
	/// Copies each non-null hero's activity record, stamped with its vnum, into heroRecordList, and
	/// only warns when a record is missing. It then shows an opaque black fade and calls
	/// GameFinish.
	/// </summary>
	public void AbyssGameOver()
	{
		EpicTales.s_Instance.m_audioBoxMgr.StopUISound();
		for (int i = 0; i < this.m_HeroCharList.Length; i++)
		{
			if (!(this.m_HeroCharList[i] == null))
			{
				if (this.m_HeroCharList[i].activityRecord == null)
				{
					DBG.LogWarning(new object[]
					{
						"not found activity record"
					});
				}
				else
				{
					this.m_HeroCharList[i].activityRecord.vnum = this.m_HeroCharList[i].m_iVnum;
					this.heroRecordList.Add(this.m_HeroCharList[i].activityRecord);
				}
			}
		}
		this.fadePanel.SetActive(true);
		this.fadeBgImage.color = new Color(0f, 0f, 0f, 1f);
		this.GameFinish();
	}

	/// <summary>
	/// Ends play as game over: hides the touch gauge, zeroes battle speed and clears area effects.
	/// The breath prefab is chosen from the current round's first enemy ID (4001–4005) and spawned
	/// at x 1000. Any other ID leaves the path empty.
	/// </summary>
	public void AbyssBossBreath()
	{
		this.m_GameState = eGameState.eGAMEOVER;
		TouchGageMgr.s_Instance.gameObject.SetActive(false);
		this.m_iSpeedBattle = 0;
		AOEObserver.Instance.RemoveAll();
		int monster_Vnum = EpicTales.s_Instance.stageInfo.GetNowRoundData(this.roundCount).enemyID[0];
		string path = string.Empty;
		switch (monster_Vnum)
		{
		case 4001:
			path = "4001_EarthDragon_breath";
			break;
		case 4002:
			path = "4002_GoldDragon_breath";
			break;
		case 4003:
			path = "4003_PheonixDragon_breath";
			break;
		case 4004:
			path = "4004_WaterDragon_breath";
			break;
		case 4005:
			path = "4005_BoneDragon_breath";
			break;
		}
		GameObject original = BundleResources.Load("Prefabs/Battle/" + path) as GameObject;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(1000f, 0f, 0f), Quaternion.identity);
	}

	/// <summary>
	/// Same record collection, fade and finish sequence as the game-over path, used for a cleared
	/// abyss.
	/// </summary>
	public void AbyssClear()
	{
		EpicTales.s_Instance.m_audioBoxMgr.StopUISound();
		for (int i = 0; i < this.m_HeroCharList.Length; i++)
		{
			if (!(this.m_HeroCharList[i] == null))
			{
				if (this.m_HeroCharList[i].activityRecord == null)
				{
					DBG.LogWarning(new object[]
					{
						"not found activity record"
					});
				}
				else
				{
					this.m_HeroCharList[i].activityRecord.vnum = this.m_HeroCharList[i].m_iVnum;
					this.heroRecordList.Add(this.m_HeroCharList[i].activityRecord);
				}
			}
		}
		this.fadePanel.SetActive(true);
		this.fadeBgImage.color = new Color(0f, 0f, 0f, 1f);
		this.GameFinish();
	}

	/// <summary>
	/// Marks the stage cleared and sets bAbyssEnd. It plays the matching die prefab, picked from
	/// the same five boss IDs as the breath.
	/// </summary>
	public void AbyssBossDie()
	{
		this.m_GameState = eGameState.eSTAGECLEAR;
		this.bAbyssEnd = true;
		this.m_iSpeedBattle = 0;
		AOEObserver.Instance.RemoveAll();
		int monster_Vnum = EpicTales.s_Instance.stageInfo.GetNowRoundData(this.roundCount).enemyID[0];
		string path = string.Empty;
		switch (monster_Vnum)
		{
		case 4001:
			path = "4001_EarthDragon_die";
			break;
		case 4002:
			path = "4002_GoldDragon_die";
			break;
		case 4003:
			path = "4003_PheonixDragon_die";
			break;
		case 4004:
			path = "4004_WaterDragon_die";
			break;
		case 4005:
			path = "4005_BoneDragon_die";
			break;
		}
		
		GameObject original = BundleResources.Load("Prefabs/Battle/" + path) as GameObject;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(1000f, 0f, 0f), Quaternion.identity);
	}

	/// <summary>
	/// A map index of 0 falls back to 7001. The round 0 enemy IDs are copied into m_monsterVnum and
	/// the point-monster IDs into m_PointMonsterVnum, and each array is sized to its list. The
	/// round time is taken from round 0.
	/// </summary>
	private void SetUpGoldenIsland()
	{
		if (EpicTales.s_Instance.stageInfo.iMapIdx == 0)
		{
			EpicTales.s_Instance.stageInfo.iMapIdx = 7001;
		}
		GoldenIslandElement goldenIslandElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx];
		int count = goldenIslandElement.stageElement.roundElement[0].EnemyIDList.Count;
		EpicTales.s_Instance.m_monsterVnum = new int[count];
		for (int i = 0; i < goldenIslandElement.stageElement.roundElement[0].EnemyIDList.Count; i++)
		{
			EpicTales.s_Instance.m_monsterVnum[i] = goldenIslandElement.stageElement.roundElement[0].EnemyIDList[i];
		}
		count = goldenIslandElement.pointMonsterData.EnemyIDList.Count;
		EpicTales.s_Instance.m_PointMonsterVnum = new int[count];
		for (int j = 0; j < goldenIslandElement.pointMonsterData.EnemyIDList.Count; j++)
		{
			EpicTales.s_Instance.m_PointMonsterVnum[j] = goldenIslandElement.pointMonsterData.EnemyIDList[j];
		}
		this.fRoundTime = goldenIslandElement.stageElement.roundElement[0].RoundTime;
	}
}
