/*
 * Runs the popup that upgrades one fusion attribute slot by spending crystals, attribute points
 * and gold, with a selectable repeat count. SettingPopup must run first: it caches the
 * requirements for the slot, fills the texts and works out the largest affordable count. The plus,
 * minus and max controls, including press-and-hold repeat driven from Update, change the count and
 * refresh the totals through GoldUpdate. ClickExchange checks what it can locally, then starts a
 * coroutine that sends the request and applies the server's result. On success it starts the
 * menu's upgrade effect and closes the popup.
 */
using System.Collections;
using Locus.NetMessage;

using UnityEngine;
using UnityEngine.UI;

public class FusionExchangePopup : UIPopup
{
	public Text mt_Msg;

	public Text mt_Gold;
	public Image mi_Crystal;
	public Text mt_CrystalCount;
	public Image mi_Attribute;
	public Text mt_AttributeCount;
	public Text mt_SelectCount;
	public ButtonSound m_MaxBtn;
	public ButtonSound m_MinusBtn;
	public ButtonSound m_PlusBtn;

	/// <summary>
	/// Set just before the coroutine starts and cleared at its end whatever the result, so taps
	/// made while a request is pending are ignored.
	/// </summary>
	private bool mb_SendUpgrade = false;
	private int	 mi_NeedPoint;
	private int	 mi_NeedCrystal;
	private int	 mi_NeedGold;
	private int	 mi_NeedCrystalVnum;
	private int  mi_Index;
	private string ms_NoCrystal;
	private string ms_NoPoint;

	/// <summary>
	/// Kept between 1 and mi_MaxCount by ClickPlus and ClickMinus; ClickMax jumps straight to
	/// mi_MaxCount.
	/// </summary>
	private int mi_SelectCount;
	private int	mi_MaxCount;

	/// <summary>
	/// Times are in seconds: mf_NowSpeed is the current wait between held-button steps, mf_Frame is
	/// the time since the last step, and mf_MaxSpeed is the shortest wait allowed.
	/// </summary>
	private float mf_MaxSpeed = 0.025f;
	private float mf_Frame;
	private float mf_NowSpeed;

	private DirValue_E m_DirValue;
	private bool mb_Start;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.FusionExchangePopup);
	}
	/// <summary>
	/// All per-slot values are read from the proto table entry for Index and reused by later
	/// clicks, so every other method depends on this having run for the current slot.
	/// </summary>
	public void SettingPopup(int Index)
	{
		mi_Index = Index;
		mi_NeedPoint = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].UpgradeNeedPoint;
		mi_NeedCrystal = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].UpgradeNeedCrystal;
		mi_NeedGold = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].UpgradeGold;
		mi_NeedCrystalVnum = EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].UpgradeNeedCrystalVnum;

		mt_Gold.text = mi_NeedGold.ToString();

		string Name = EpicTales.s_Instance.getCrystalName(mi_NeedCrystalVnum);
		string Grade = EpicTales.s_Instance.getGradeText(EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].AttributeGrade + 1);
		string NextGrade = EpicTales.s_Instance.getGradeText(EpicTales.s_Instance.m_protoDataMgr.fusionElementDic[Index].AttributeGrade + 2);
	
		mt_Msg.text = string.Format(Translation.GetStr(280),Name,mi_NeedCrystal,Grade, mi_NeedPoint,NextGrade);
		ms_NoCrystal = string.Format(Translation.GetStr(288) + Translation.GetStr(274) , Name);
		ms_NoPoint = string.Format(Translation.GetStr(289) + Translation.GetStr(274), Grade);
		mi_Crystal.sprite = EpicTales.s_Instance.getCrystalIcon(mi_Index + 1);
		mi_Attribute.sprite = EpicTales.s_Instance.getAttributeCrystalIcon(mi_Index + 1);

		mi_SelectCount = 1;
		mt_SelectCount.text = mi_SelectCount.ToString();

		int NowCrystalCount = 0;

		if (EpicTales.s_Instance.itemInven.ContainsKey(mi_NeedCrystalVnum))
		{
			NowCrystalCount = EpicTales.s_Instance.itemInven[mi_NeedCrystalVnum].Count;
		}

		// The count was just reset to 1, so these labels compare holdings against a single unit's
		// cost; GoldUpdate later shows the multiplied totals.
		if (NowCrystalCount < (mi_NeedCrystal * mi_SelectCount))
		{
		
			mt_CrystalCount.text = string.Format("<color=red> {0}/{1} </color>", NowCrystalCount, mi_NeedCrystal);
		}
		else
		{
			mt_CrystalCount.text = string.Format("<color=white>{0}/{1}</color>", NowCrystalCount, mi_NeedCrystal);
		}

		int NowPoint = EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index];

		if (NowPoint < (mi_NeedPoint * mi_SelectCount))
		{
			mt_AttributeCount.text = string.Format("<color=red>{0}/{1}</color>", NowPoint, mi_NeedPoint);
		}
		else
		{
			mt_AttributeCount.text = string.Format("<color=white>{0}/{1}</color>", NowPoint, mi_NeedPoint);
		}

		// The maximum is the smaller of the two quotients: for example 7 crystals at 3 each gives
		// 2, and 20 points at 4 each gives 5, so mi_MaxCount is 2. Gold does not limit it.
		int CrystalMaxCount = (NowCrystalCount / mi_NeedCrystal);
		int PointMaxCount	= NowPoint/mi_NeedPoint;

		mi_MaxCount = CrystalMaxCount > PointMaxCount ? PointMaxCount : CrystalMaxCount;

		// With nothing affordable, all three count buttons are disabled and the count stays at 1.
		if (mi_MaxCount <= 0)
		{
			m_MaxBtn.interactable = false;
			m_MinusBtn.interactable = false;
			m_PlusBtn.interactable = false;
		}
		else
		{
			m_MaxBtn.interactable = true;
			m_MinusBtn.interactable = true;
			m_PlusBtn.interactable = true;
		}
	}

	public void ClickCancel()
	{
		HidePopup();
	}

	public void ClickExchange()
	{
		// Checks run in order: connection, crystals for one unit, points for one unit, then gold
		// for the whole selected count. The first one that fails shows its popup and stops.
		if (mb_SendUpgrade == true) return;

		if (NetworkMgr.IsConnected() == false)
		{ 
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}

		int NowCrystalCount = 0;

		if (EpicTales.s_Instance.itemInven.ContainsKey(mi_NeedCrystalVnum))
		{
			NowCrystalCount = EpicTales.s_Instance.itemInven[mi_NeedCrystalVnum].Count;
		}

		if (NowCrystalCount < mi_NeedCrystal)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup,false);
			UIManager.s_Instance.m_NoticePopup.Setting(ms_NoCrystal);
			return;
		}

		if (EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index] < mi_NeedPoint)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup,false);
			UIManager.s_Instance.m_NoticePopup.Setting(ms_NoPoint);
			return;
		}

		if (mi_NeedGold * mi_SelectCount > EpicTales.s_Instance.m_iGold)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
			return;
		}

		// The busy flag and the escape lock are set before the coroutine starts. A failed request
		// releases the lock in the coroutine; a successful one releases it through SettingMenu.
		mb_SendUpgrade = true;

		if (GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = true;
		}

		StartCoroutine("coUpgradeFusion");
	}

	IEnumerator coUpgradeFusion()
	{
		// Sends the slot index and count. Result1 is the new production info and Result2 the new
		// gold total.
		var response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionFusion, int>("sendProductionFusionUpgrade",mi_Index,mi_SelectCount);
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
			// Crystals are deducted locally, as the cost per unit times the count, because the
			// response carries no inventory.
			EpicTales.s_Instance.DelInvenItem(mi_NeedCrystalVnum, mi_NeedCrystal * mi_SelectCount);

			// The effect keeps running after this popup hides and ends by calling SettingMenu to
			// refresh the menu counts.
			UIManager.s_Instance.m_FusionMenuManager.UpgradeEff(mi_Index);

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
		else if(response.ReturnCode == 28)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(ms_NoCrystal);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		mb_SendUpgrade = false;
	}

	/// <summary>
	/// Refreshes the gold, crystal and point labels for the current count. For example, with a
	/// count of 3 and 2 crystals per unit, the crystal label reads "have/6" and turns red when have
	/// is below 6.
	/// </summary>
	private void GoldUpdate()
	{
		mt_Gold.text = ( mi_SelectCount * mi_NeedGold).ToString();

		int NowCrystalCount = 0;

		if (EpicTales.s_Instance.itemInven.ContainsKey(mi_NeedCrystalVnum))
		{
			NowCrystalCount = EpicTales.s_Instance.itemInven[mi_NeedCrystalVnum].Count;
		}

		if (NowCrystalCount < (mi_NeedCrystal * mi_SelectCount))
		{

			mt_CrystalCount.text = string.Format("<color=red> {0}/{1} </color>", NowCrystalCount, mi_NeedCrystal * mi_SelectCount);
		}
		else
		{
			mt_CrystalCount.text = string.Format("<color=white>{0}/{1}</color>", NowCrystalCount, mi_NeedCrystal * mi_SelectCount);
		}

		int NowPoint = EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[mi_Index];

		if (NowPoint < (mi_NeedPoint * mi_SelectCount))
		{
			mt_AttributeCount.text = string.Format("<color=red>{0}/{1}</color>", NowPoint, mi_NeedPoint * mi_SelectCount);
		}
		else
		{
			mt_AttributeCount.text = string.Format("<color=white>{0}/{1}</color>", NowPoint,mi_NeedPoint * mi_SelectCount);
		}
	}

	public void ClickMax()
	{
		if (mi_MaxCount <= 0) return;

		mi_SelectCount = mi_MaxCount;
		mt_SelectCount.text = mi_SelectCount.ToString();

		GoldUpdate();
	}

	public void ClickPlus()
	{
		// At the limit the step does nothing and ends any held repeat, so holding plus stops at
		// the maximum. ClickMinus does the same at 1.
		if (mi_SelectCount + 1 > mi_MaxCount)
		{
			ClickEnd();
			return;
		}

		++mi_SelectCount;
		mt_SelectCount.text = mi_SelectCount.ToString();
		
		GoldUpdate();
	}

	public void ClickMinus()
	{
		if (mi_SelectCount - 1 < 1)
		{
			ClickEnd();
			return;
		}

		--mi_SelectCount;
		mt_SelectCount.text = mi_SelectCount.ToString();

		GoldUpdate();
	}

	public void ClickEnd()
	{
		mb_Start = false;
	}

	/// <summary>
	/// Setting mf_Frame equal to the interval means the first repeat step fires on the very next
	/// Update.
	/// </summary>
	public void PressPlus()
	{
		m_DirValue = DirValue_E.Plus;
		mb_Start = true;

		mf_Frame = mf_NowSpeed = 0.5f;

	}
	public void PressMinus()
	{
		m_DirValue = DirValue_E.Minus;
		mb_Start = true;

		mf_Frame = mf_NowSpeed = 0.5f;
	}

	void Update()
	{
		if (mb_Start == false) return;

		// Releasing the button clears mb_Start, but the step check below still runs in this frame,
		// so one last step can fire.
		if (Input.GetMouseButtonUp(0))
		{
			ClickEnd();
		}

		mf_Frame += Time.deltaTime;

		if (mf_Frame >= mf_NowSpeed)
		{
			mf_Frame = 0;
			// The wait shrinks by twice the frame time at each step. At about 60 fps it drops by
			// about 0.033 s per step, from 0.5 s down to the 0.025 s floor in roughly 15 steps.
			mf_NowSpeed -= Time.deltaTime * 2;

			if (mf_NowSpeed < mf_MaxSpeed)
			{
				mf_NowSpeed = mf_MaxSpeed;
			}

			switch (m_DirValue)
			{
				case DirValue_E.Plus:
					{
						ClickPlus();
					}
					break;
				case DirValue_E.Minus:
					{
						ClickMinus();
					}
					break;
			}			
		}
	}
}
