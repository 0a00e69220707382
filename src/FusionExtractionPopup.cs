/*
 * Runs the popup that extracts items from a fusion slot's attribute points, paying gold for each
 * extraction. SettingPopup caches the slot's point and gold costs and fills the texts.
 * ClickExtraction takes the repeat count from the button, checks the requirements locally, then
 * starts a coroutine that sends the request. On success it adds the rewards to the inventory and
 * hands them to the menu's extraction effect, which later opens the completion popup.
 */
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

using UnityEngine;
using UnityEngine.UI;

public class FusionExtractionPopup : UIPopup
{
	public Text mt_Msg_1;
	public Text mt_Msg_2;
	public Text mt_Gold;
	public Text mt_Gold_10;
	public Image mi_AttributeIcon;
	public Text mt_AttributeCount;
	private bool mb_SendExtraction = false;
	private int  mi_NeedExtraction;
	private int	 mi_NeedGold;
	private int  mi_Index = 0;
	private string ms_NoPoint;

	private int mi_Count;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.FusionExtractionPopup);
	}

	public void SettingPopup(int Index)
	{
		mi_Index = Index;
		// The cost per extraction is mi_NeedExtraction points; the whole request needs this times
		// the count.
		mi_NeedExtraction = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].ExtractionPoint;
			
		string currGradeName = EpicTales.s_Instance.getGradeText(EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].AttributeGrade + 1);
		mt_Msg_1.text = string.Format(Translation.GetStr(281),currGradeName, mi_NeedExtraction);

		int nextGrade = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].AttributeGrade + 1;
		string strGrade_0 = EpicTales.s_Instance.getGradeText(1);
		string strGrade_5 = EpicTales.s_Instance.getGradeText(6);
		// The first argument is the raw grade number, while the other two are grade texts for
		// grades 1 and 6.
		mt_Msg_2.text = string.Format(Translation.GetStr(282),nextGrade, strGrade_0, strGrade_5);

		mi_NeedGold = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].ExtractionGold;
		mt_Gold.text = mi_NeedGold.ToString("n0");
		// The second label shows the gold cost of ten extractions.
		mt_Gold_10.text = (mi_NeedGold * 10).ToString("n0");
		ms_NoPoint = string.Format(Translation.GetStr(289) + Translation.GetStr(274), currGradeName);
		mi_AttributeIcon.sprite = EpicTales.s_Instance.getAttributeCrystalIcon(mi_Index + 1);
		mt_AttributeCount.text = EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index].ToString();

		// The point label turns red only when the slot has no points at all, not when it has fewer
		// than one extraction needs.
		if (EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index] >0)
		{
			mt_AttributeCount.color = Color.white;
		}
		else
		{
			mt_AttributeCount.color = Color.red;
		}
	}

	public void ClickCancel()
	{
		HidePopup();
	}

	/// <summary>
	/// Count is the number of extractions for this press. It is stored before the checks so the
	/// coroutine sends the same value.
	/// </summary>
	public void ClickExtraction(int Count)
	{
		if (mb_SendExtraction == true) return;
		mi_Count = Count;

		if (NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}
	
		// Example: with 3 extractions at 5 points each, 15 points are needed; holding 14 shows the
		// no-point message.
		if (mi_Count * mi_NeedExtraction > EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index])
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(ms_NoPoint);
			return;
		}

		// Each extraction is counted as one new soul-stone slot, so the current count plus Count
		// must not exceed the inventory limit.
		if ((EpicTales.s_Instance.soulStoneInven.Count + mi_Count) > Const.c_iMaxSoulStoneInven)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
			return;
		}

		if (mi_NeedGold * mi_Count > EpicTales.s_Instance.m_iGold)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
			return;
		}


		mb_SendExtraction = true;

		if (GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = true;
		}

		StartCoroutine("coFusionExtraction");
	}

	IEnumerator coFusionExtraction()
	{
		// Result1 is the production info, Result2 the new gold total and Result3 the reward items.
		var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionFusion, int, List<SvrRewardItem>>("sendProductionFusionExtraction", mi_Index, mi_Count);
		yield return response.WaitUntilDoneWithLoadingBar();

		// A failed request plays no effect, so escape is released here; on success SettingMenu
		// releases it after the effect.
		if (!response.IsSucceeded && GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = false;
		}

		if (response.IsSucceeded == true)
		{
			EpicTales.s_Instance.SetProductionInfo(response.Result1);
			EpicTales.s_Instance.m_iGold = response.Result2;

			// Rewards are added to the local inventory one by one before the notify state is
			// refreshed and the effect starts.
			for (int i = 0; i < response.Result3.Count; i++)
			{
				EpicTales.s_Instance.AddRewardItemToInven(response.Result3[i], false);                
			}

			EpicTales.s_Instance.m_InfoNotifyData.setNotify();

			mb_SendExtraction = false;

			// The same reward list goes to the effect, which passes it on to the completion popup
			// when the effect ends.
			UIManager.s_Instance.m_FusionMenuManager.ExtractionEff(mi_Index, response.Result3);

			HidePopup();
		}
		else if (response.ReturnCode == 44)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34));
		}
		else if (response.ReturnCode == 8)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
		}
		else if (response.ReturnCode == 66)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(ms_NoPoint);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		mb_SendExtraction = false;
	}
}
