/*
 * Handles a button on the battle reward screen whose configured rewardEndType decides where the
 * player goes next. Awake shows a notification marker for Skill and Equip buttons, based on the
 * current stage type. OnClick routes through the EpicTales singleton to the matching screen and
 * uses the stage type for the world map, replay and next-stage choices.
 */
using UnityEngine;

using UnityEngine.UI;
using SimpleJson;

public class RewardEndBtn : MonoBehaviour
{
	public eRewardEndType rewardEndType;
	public GameObject notiObj;

	public RewardEndBtn()
	{
	}

	void Awake()
	{
		// notiObj is optional, and buttons without it skip the check; types other than Skill and
		// Equip leave the marker as it was set in the scene.
		if (notiObj != null)
		{
			switch (rewardEndType)
			{
				case eRewardEndType.Skill:
					notiObj.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getHeroPartySkillNotify(EpicTales.s_Instance.stageInfo.stageType));
					break;
				case eRewardEndType.Equip:
					notiObj.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getHeroPartyEquipNotify(EpicTales.s_Instance.stageInfo.stageType));
					break;
			}
		}
	}

	public void OnClick()
	{
		if (rewardEndType == eRewardEndType.MainScene)
        {
			// Saved menu info is reset before the scene load, and MainScene is the only branch
			// that calls Init.
			EpicTales.s_Instance.m_SaveMenuInfo.Init();
			SceneDefine.LoadScene("MainScene");
		}
		else
		{
			if (rewardEndType == eRewardEndType.WorldMap)
			{
				// Only Adventure stages have a world map target, so for any other stage type this
				// branch does nothing except hide the splash.
				switch (EpicTales.s_Instance.stageInfo.stageType)
				{
					case eStageType.Adventure:
						EpicTales.s_Instance.GoToAdventure();
						break;
				}
			}
			else if (rewardEndType == eRewardEndType.Replay)
			{
				// Replay returns to the entry point of the stage's mode. Adventure passes true to
				// GoToAdventureAndStage, while NextStage below passes false to the same call.
				switch (EpicTales.s_Instance.stageInfo.stageType)
				{
					case eStageType.Adventure:
						EpicTales.s_Instance.GoToAdventureAndStage(true);
						break;
					case eStageType.Dungeon:
						EpicTales.s_Instance.GoToDungeon();
						break;
					case eStageType.Arena:
						EpicTales.s_Instance.GoToArena();
						break;
					case eStageType.HeroStory:
						EpicTales.s_Instance.GoToHeroStory();
						break;
					case eStageType.Abyss:
						EpicTales.s_Instance.GoToAbyss();
						break;
					case eStageType.GoldenIslands:
						EpicTales.s_Instance.GoToGoldenIsland();
						break;
				}
			}
			else if (rewardEndType == eRewardEndType.NextStage)
			{
				switch (EpicTales.s_Instance.stageInfo.stageType)
				{
					case eStageType.Adventure:
						EpicTales.s_Instance.GoToAdventureAndStage(false);
						break;
				}
			}
			else if (rewardEndType == eRewardEndType.HeroCheck)
			{
				EpicTales.s_Instance.GoToHeroCheck();
			}
            else if (rewardEndType == eRewardEndType.Shop)
			{
				EpicTales.s_Instance.GoToShop();
			}
			else if (rewardEndType == eRewardEndType.Package)						// Package
			{
				EpicTales.s_Instance.GoToPackage();
			}
			else if (rewardEndType == eRewardEndType.Summon)						// summon
			{
				EpicTales.s_Instance.GoToSummon();
			}
			else if (rewardEndType == eRewardEndType.Equip)							// Equip
			{
				EpicTales.s_Instance.GoToEquip();
			}
			else if (rewardEndType == eRewardEndType.Skill)							// skill
			{
				EpicTales.s_Instance.GoToSkill();
			}
			else if (rewardEndType == eRewardEndType.Training)
			{
				EpicTales.s_Instance.GoToTraining();
			}
			else if (rewardEndType == eRewardEndType.Unity)
			{
				EpicTales.s_Instance.GoToUnity();
			}
		}
		// This runs for every type, including those whose branch did nothing, so the splash is
		// hidden after any click.
		EpicTales.s_Instance.splashScreen.ShowSplash(false);
	}
}
