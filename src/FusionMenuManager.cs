/*
 * Drives the fusion menu: it shows crystal and attribute-point counts per slot and opens the
 * upgrade, extraction and soul-stone popups. The effect object is created from a prefab the first
 * time SettingMenu runs. The effect methods use it, so SettingMenu must have run before any of
 * them. OnEnable and OnDisable show or hide that object together with the menu's looping sound.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Locus.NetMessage;

/// <summary>
/// Fusion UI 처리 담당
/// </summary>
public class FusionMenuManager : UIMenu
{
	public GameObject mg_FusionMenuEffPrefab;
	public GameObject mg_TestBtn;
	public Text[] mt_CrystalCount;
	public Text[] mt_AttributeCount;
	bool mb_SendTest = false;

	FusionMenuEff m_FusionMenuEff;

	public void Start()
	{
		mg_TestBtn.SetActive(false);
	}

	/// <summary>
	/// The effect object is created separately from the menu, so it is hidden and shown here to
	/// follow the menu's visibility.
	/// </summary>
	public void OnDisable()
	{
		if(m_FusionMenuEff != null)
		{
			m_FusionMenuEff.gameObject.SetActive(false);
		}
		
		EpicTales.s_Instance.m_audioBoxMgr.StopUILoopSound();
	}

	public void OnEnable()
	{
		if (m_FusionMenuEff != null)
		{
			m_FusionMenuEff.gameObject.SetActive(true);
		}

		EpicTales.s_Instance.m_audioBoxMgr.PlayUILoopSound(0);
	}

	public void ClickPointAdd()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.FusionSoulStoneInvenPopup, false);
		UIManager.s_Instance.m_FusionSoulStoneInvenPopup.SettingPopup();
	}

	/// <summary>
	/// Also called at the end of every effect, which is why it clears the escape lock set by the
	/// popups.
	/// </summary>
	public void SettingMenu()
	{
		if (GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = false;
		}

		if (m_FusionMenuEff == null)
		{
			GameObject Prefab = (GameObject)Instantiate(mg_FusionMenuEffPrefab, Vector3.zero, Quaternion.identity);
			m_FusionMenuEff = Prefab.GetComponent<FusionMenuEff>();
		}

		// Crystal label i uses the crystal item of proto entry i and shows 0 when the inventory
		// has no entry for it.
		for (int i=0;i<mt_CrystalCount.Length;i++)
		{
			int Vnum = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[i].UpgradeNeedCrystalVnum;
			int count = 0;

			if (EpicTales.s_Instance.itemInven.ContainsKey(Vnum))
			{
				count = EpicTales.s_Instance.itemInven[Vnum].Count;
			}
			else
			{
				count = 0;
			}

			mt_CrystalCount[i].text = count.ToString();
		}

		// Runs over the point list, so mt_AttributeCount needs at least as many labels as there
		// are points.
		for(int i=0;i<EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint.Count;i++)
		{
			mt_AttributeCount[i].text = EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[i].ToString(); ;
		}

		//튜토리얼
		if (EpicTales.IsTutorial(39))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(39));
		}
	}

	/// <summary>
	/// The extraction popup receives the button index plus one, while ClickUpgrade passes the index
	/// unchanged.
	/// </summary>
	public void ClickExtraction(int index)
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.FusionExtractionPopup, false);
		UIManager.s_Instance.m_FusionExtractionPopup.SettingPopup(index + 1);
	}

	public void ClickUpgrade(int index)
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.FusionExchangePopup, false);
		UIManager.s_Instance.m_FusionExchangePopup.SettingPopup(index);
	}


	public void ClickTest()
	{
		if (mb_SendTest == true) return;

		mb_SendTest = true;

		StartCoroutine("coSendAllAddTest");
	}

	IEnumerator coSendAllAddTest()
	{
		// On success it applies the returned production info, adds 10 each of five item numbers
		// counting up from 63001, then refreshes the menu.
		var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionFusion>("sendProductionFusionAddTest");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded == true)
		{
			EpicTales.s_Instance.SetProductionInfo(response.Result);

			for (int i = 1; i <= 5; i++)
			{
				SvrRewardItem sri = new SvrRewardItem();
				sri.Vnum = 63000 + i;
				sri.Cnt = 10;
				EpicTales.s_Instance.AddRewardItemToInven(sri, false);
			}

			SettingMenu();
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		mb_SendTest = false;
	}

	/// <summary>
	/// Each effect method plays its UI sound and then starts the matching effect.
	/// </summary>
	public void ExchangeEff()
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(33, -1, false);
		m_FusionMenuEff.ShowExchangeEff();
	}

	public void ExtractionEff(int Index, List<SvrRewardItem> items)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(32, -1, false);
		m_FusionMenuEff.ShowExtractionEff(Index, items);
	}
	public void UpgradeEff(int Index)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(34, -1, false);
		m_FusionMenuEff.ShowUpgradeEff(Index);
	}

	public FusionMenuEff GetFusionMenuEff()
	{
		return m_FusionMenuEff;
	}
}
