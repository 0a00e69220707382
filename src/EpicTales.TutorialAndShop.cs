using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class EpicTales : MonoBehaviour
{
	#region 분석 로그
	/// <summary>
	/// Reports a one-time event of the player (first buy, first clear) to the Adbrix analytics.
	/// </summary>
	public void SetFirstTimeExperience(string activityName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName);
	}

	/// <summary>
	/// Reports a repeatable event of the player (purchases, clears, gold bands) to the Adbrix
	/// analytics.
	/// </summary>
	public void SetRetention(string activityName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(activityName);
	}
	#endregion

	#region 튜토리얼
	/// <summary>
	/// The client copy of LordInfo's tutorial bits: a tutorial is pending while its bit in
	/// m_tutoClear is not set.
	/// </summary>
	public static bool IsTutorial(int flag)
	{
		if ((m_tutoClear & (1L << flag)) == (1L << flag))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Tutorial ids given as a member of one of the tutorial enums.
	/// </summary>
	public static bool IsTutorial(Enum flag)
	{
		return IsTutorial(Convert.ToInt32(flag));
	}

	public static void SetTutorial(int flag)
	{
		m_tutoClear |= (1L << (flag & 63));
	}

	/// <summary>
	/// Step tutorials are progress numbers, as in LordInfo: a step is pending while the stored value
	/// is below it. Other stage types have none.
	/// </summary>
	public static bool IsStepTutorial(int flag, eStageType stageType)
	{
		switch (stageType)
		{
			case eStageType.Abyss:
				return m_abyssTutoClear < flag;
			case eStageType.HeroStory:
				return m_heroStoryTutoClear < flag;
		}

		return false;
	}

	/// <summary>
	/// Ends one step of the running tutorial. Once the dialogue panel has closed, the step counter
	/// moves on and the touch target of the new step is shown; when the steps run out, the first
	/// pending main tutorial (0 to 12) is done and the counter starts over.
	/// </summary>
	public IEnumerator CoTutoEnd()
	{
		while (tutorialMgr.gameObject.activeSelf)
		{
			yield return null;
		}

		m_tutoIng = true;
		m_tutoStep++;

		if (m_tutoStep < tutorialTouchMgr.touchList.Length)
		{
			tutorialTouchMgr.SetTouchBtn((int)m_tutoStep);
		}
		else
		{
			for (int i = 0; i <= 12; i++)
			{
				if (IsTutorial(i))
				{
					SetTutorial(i);
					break;
				}
			}

			m_tutoStep = 0;
			m_tutoIng = false;
		}
	}

	/// <summary>
	/// Plays the dialogues of a content tutorial, the first time its screen opens, and marks it as
	/// seen. They are the dialogues the lord memory lists for the tutorial's id (and replays once it
	/// is seen); an id missing from the dialogue table is skipped, as there.
	/// </summary>
	public IEnumerator coEndTutorial(int flag)
	{
		foreach (MemoryElement element in m_protoLordMemoryMgr.lordMemoryElementDic.Values)
		{
			for (int i = 0; i < element.memoryDataList.Count; i++)
			{
				if (element.memoryDataList[i].tutoID != flag)
					continue;

				List<int> dialogueIDList = element.memoryDataList[i].dialogueID;
				for (int j = 0; j < dialogueIDList.Count; j++)
				{
					if (!m_protoDialogueMgr.dialogueElementDic.ContainsKey(dialogueIDList[j]))
						continue;

					tutorialMgr.SetDialogueData(dialogueIDList[j], false);
					while (tutorialMgr.gameObject.activeSelf)
					{
						yield return null;
					}
				}
			}
		}

		SetTutorial(flag);
	}

	/// <summary>
	/// Plays the step dialogue of the abyss (800 + step) or the hero story (700 + step) and, once it
	/// has closed, records the step as seen.
	/// </summary>
	public IEnumerator coStepTutorial(int step, eStageType stageType)
	{
		tutorialMgr.SetDialogueData((stageType == eStageType.Abyss ? 800 : 700) + step, false);
		while (tutorialMgr.gameObject.activeSelf)
		{
			yield return null;
		}

		switch (stageType)
		{
			case eStageType.Abyss:
				m_abyssTutoClear = step;
				break;
			case eStageType.HeroStory:
				m_heroStoryTutoClear = step;
				break;
		}
	}
	#endregion

	#region 상점
	/// <summary>
	/// The first-buy offer of a trophy shop slot stands until its bit in m_iTrophyShopFirstBuy is
	/// set.
	/// </summary>
	public bool IsTrophyShopFirstBuy(int idx)
	{
		return (m_iTrophyShopFirstBuy & (1 << idx)) == 0;
	}

	public void SetTrophyShopFirstBuy(int idx)
	{
		m_iTrophyShopFirstBuy |= (1 << idx);
	}

	/// <summary>
	/// The first-buy bonus of a gem shop slot stands until its bit in m_iGemFirstBuy is set.
	/// </summary>
	public bool IsGemFirstBuy(int idx)
	{
		return (m_iGemFirstBuy & (1 << idx)) == 0;
	}

	public void SetGemFirstBuy(int idx)
	{
		m_iGemFirstBuy |= (1 << idx);
	}

	/// <summary>
	/// Buys a package through the store: special packs and listed packages have their own product
	/// ids. A granted purchase brings the gem total, the package state and any trophies back.
	/// </summary>
	public void BuyPackage(PackageType packageType, byte idx)
	{
		StartCoroutine(CoBuyPackage(packageType, idx));
	}

	IEnumerator CoBuyPackage(PackageType packageType, byte idx)
	{
		mg_NetWorkCircleLoading.SetActive(true);
		yield return NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.CoIAPRefresh(true));

		string SKU;
		if (packageType == PackageType.Special)
			SKU = NetworkMgr.Instance.ConvertIdxToSpecialProductId(idx);
		else
			SKU = NetworkMgr.Instance.ConvertIdxToPackageProductId(idx);

		yield return NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.CoIAPPurchasePackage(SKU, (returnCode, retObj, retPackageShopObj, retTrophyObj) =>
			{
				mg_NetWorkCircleLoading.SetActive(false);

				if (returnCode == (sbyte)ErrorCode.Ok)
				{
					if (retObj != null)
						m_iGem = (int)retObj;

					if (retPackageShopObj != null)
						SetPackageShop((SvrPackageShop)retPackageShopObj);

					if (retTrophyObj != null)
						AddCoin(eItemKind.Coin1, (int)retTrophyObj);

					SetFirstTimeExperience("N_BuyPackage");
					SetRetention(string.Format("Buy_Package_{0}", SKU));
				}
			}));
	}
	#endregion

	#region 모험 왕관 보상
	/// <summary>
	/// A crown reward is still to be received while its bit is not set; hero steps 0 to 2 keep their
	/// bits in m_iAdventureCrownRewardRecv1 to 3.
	/// </summary>
	public bool IsAdventureCrownRewardRecv(int heroStep, int idx)
	{
		long recv = heroStep == 0 ? m_iAdventureCrownRewardRecv1 : heroStep == 1 ? m_iAdventureCrownRewardRecv2 : m_iAdventureCrownRewardRecv3;
		return (recv & (1L << idx)) == 0;
	}

	public void SetAdventureCrownRewardRecv(int heroStep, int idx)
	{
		if (heroStep == 0)
			m_iAdventureCrownRewardRecv1 |= (1L << idx);
		else if (heroStep == 1)
			m_iAdventureCrownRewardRecv2 |= (1L << idx);
		else
			m_iAdventureCrownRewardRecv3 |= (1L << idx);
	}

	/// <summary>
	/// The act crown reward of each act, kept the same way in m_iAdventureActCrownRewardRecv1 to 3.
	/// </summary>
	public bool IsAdventureActCrownRewardRecv(int heroStep, int actIdx)
	{
		int recv = heroStep == 0 ? m_iAdventureActCrownRewardRecv1 : heroStep == 1 ? m_iAdventureActCrownRewardRecv2 : m_iAdventureActCrownRewardRecv3;
		return (recv & (1 << actIdx)) == 0;
	}

	public void SetAdventureActCrownRewardRecv(int heroStep, int actIdx)
	{
		if (heroStep == 0)
			m_iAdventureActCrownRewardRecv1 |= (1 << actIdx);
		else if (heroStep == 1)
			m_iAdventureActCrownRewardRecv2 |= (1 << actIdx);
		else
			m_iAdventureActCrownRewardRecv3 |= (1 << actIdx);
	}
	#endregion

	/// <summary>
	/// Frees what the destroyed models left behind. Started on EpicTales so that it outlives the
	/// object or scene that asks for it; the objects destroyed this frame are gone after one frame.
	/// </summary>
	public IEnumerator CleanUp()
	{
		yield return null;

		GC.Collect();
	}
}
