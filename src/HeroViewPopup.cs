/*
 * Shows one hero in a popup, plays a random animation on a click, and turns the model with
 * horizontal mouse movement once a drag has lasted 0.15 seconds. Drag starts a timer that Update
 * advances. After the threshold, each frame's mouse x change goes to HeroMoving, and releasing the
 * mouse ends the drag. Click is ignored while a drag is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroViewPopup : UIPopup
{
	public UICreateCharObj m_UICreateCharObj;
	public Text mt_Title;
    public GameObject[] mg_Backs;
	public GameObject[] mg_Views;
	public Text[] mt_Name;

	private float mf_Time = 0.15f;
	private ViewType_e m_Type;
	private HeroElement m_HeroElement;

	private bool mb_DrageState;
	private bool mb_StartDrageStayTime;
	private float mf_Frame;
	private float mf_OldControlValue;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup (POPUPNAME_E.HeroViewPopup);
	}

	/// <summary>
	/// Assumes both arrays have at least two entries, because the ViewType_e value cast to int
	/// picks which back and view stay on. A Vnum missing from heroElementDic throws
	/// KeyNotFoundException.
	/// </summary>
	public void SettingPopup(int Vnum, ViewType_e isAvatar)
	{
		mt_Title.text = string.Format (Translation.GetStr (254), 5);

		for (int i = 0; i < 2; i++)
		{
			mg_Backs [i].SetActive (false);
			mg_Views [i].SetActive (false);
		}

		mg_Backs [(int)isAvatar].SetActive (true);
		mg_Views [(int)isAvatar].SetActive (true);
		m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic [Vnum];
		mt_Name [(int)isAvatar].text = Translation.GetStr (m_HeroElement.heroNameID);

		m_UICreateCharObj.Setting (Vector3.up * -10f, Vnum, true);
	}

	public void Click()
	{
		if (mb_DrageState)
			return;
		
		m_UICreateCharObj.RandomAni ();
	}

	public void Drag()
	{
		mb_StartDrageStayTime = true;
	}

	public void ClickClose()
	{
		HidePopup ();
	}

	void Update()
	{
		if (Input.GetMouseButtonUp (0) && mb_StartDrageStayTime)
		{
			mb_DrageState = false;
			mb_StartDrageStayTime = false;
			mf_Frame = 0f;
		}

		if (mb_StartDrageStayTime)
		{
			mf_Frame += Time.deltaTime;
			if (mf_Frame >= mf_Time) 
			{
				if (!mb_DrageState)
				{
					mf_OldControlValue = Input.mousePosition.x;
					mb_DrageState = true;
				}

				// Clamping mf_Frame at the threshold keeps the rotation running every frame until
				// the mouse is released.
				mf_Frame = mf_Time;
				m_UICreateCharObj.HeroMoving ((Input.mousePosition.x - mf_OldControlValue) * 1f);

				mf_OldControlValue = Input.mousePosition.x;
			}
		}
	}
}
