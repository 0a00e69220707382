/*
 * Displays one friend row in the cooperative list and forwards its button clicks to the member
 * menu. OnVisible copies the row data and fills the name, level, clan, icon, last connection time
 * and the visible gift control. Update then re-evaluates the send-cooldown display every frame so
 * the countdown stays current. The click handlers check the friendship cap themselves before
 * asking the menu to send or take.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CooperativeMemberCell : MonoBehaviour
{
	public Image			charImage;
	public LocalizedText	levelText;
	public LocalizedText	nameText;
	public LocalizedText	clanText;
	public LocalizedText	connectTimeText;

	public Image			laborAcceptBG;
	public ButtonSound		laborSendBtn;
	public LocalizedText	laborSendTimeText;
	public Image			laborSendBlackBG;

	FriendSystem.MyFriend		myFriend;
	FriendSystem.FriendGift 	myFriendGift;
	[HideInInspector]
	public FriendListType_E	friendListType;

	int index;
	
	public void OnVisible(CooperativeMemberCellInfo info)
	{
		myFriend = info.myFriend;
		myFriendGift = info.myFriendGift;
		index = info.index;

		nameText.text = myFriend.fName;
		levelText.text = string.Format("Lv.{0}", myFriend.level);

		string clanName = myFriend.GName;
		if (string.IsNullOrEmpty(clanName))
			clanName = Translation.GetStr(453);
		// A null or empty clan name falls back to a translated placeholder.
		clanText.text = string.Format("{0} : {1}", Translation.GetStr(4112), clanName);

		// A LordIcon of zero or less is overwritten with 2001 before it is used as the
		// heroElementDic key.
		if (myFriend.LordIcon <= 0)
			myFriend.LordIcon = 2001;

		charImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myFriend.LordIcon].heroIcon);

		UpdateBtn();

		SetConnectedTime();

		UpdateLSendLaborbtn();
	}
	
	void Update()
	{
		// Runs every frame so the cooldown text counts down without any refresh from the menu.
		UpdateLSendLaborbtn();
	}
	
	void UpdateLSendLaborbtn()
	{
		// Converts the remaining TimeSpan to fractional seconds; for example, 905000000 ticks give
		// 90.5.
		float remainTime = FriendMgr.s_Instance.GetRemainTime (myFriend.sendTime).Ticks / (float)TimeSpan.TicksPerSecond;

		// Only a strictly negative remaining time unlocks sending. At zero or above, the button
		// stays disabled and the countdown and dark overlay are shown. The displayed seconds are
		// truncated to int.
		if (remainTime < 0)
		{
			// 선물 보내기 버튼 켜짐
			laborSendBtn.interactable = true;

			// 시간표시 끔
			laborSendTimeText.gameObject.SetActive(false);
			laborSendBlackBG.gameObject.SetActive(false);
		}
		else
		{
			// 선물 보내기 버튼 꺼짐
			laborSendBtn.interactable = false;

			// 시간표시 켬
			laborSendTimeText.gameObject.SetActive(true);
			laborSendTimeText.text = EpicTales.s_Instance.RemainTimeToString((int)remainTime);

			laborSendBlackBG.gameObject.SetActive(true);
		}
	}

	void UpdateBtn()
	{
		// A pending gift from this friend replaces the send button with the accept background.
		if (myFriendGift != null)
		{
			laborSendBtn.gameObject.SetActive(false);
			laborAcceptBG.gameObject.SetActive(true);
		}
		else
		{
			laborSendBtn.gameObject.SetActive(true);
			laborAcceptBG.gameObject.SetActive(false);
		}
	}
	
	void SetConnectedTime()
	{
		var passedTime = FriendMgr.s_Instance.GetPassedTime (myFriend.conTime);
		connectTimeText.text = EpicTales.s_Instance.GetConnectedTime(passedTime);

	}

    public void ClickDel()
    {
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.ChoosePopup, false);
		UIManager.s_Instance.m_ChoosePopup.SettingPopup(
			true, Translation.GetStr(4251), string.Format(Translation.GetStr(4252), myFriend.fName), Translation.GetStr(6118), delegate(bool bOk)
			{
				// The delete request is sent only when the user confirms; cancelling does nothing
				// here.
				if ( bOk )
				{
					UIManager.s_Instance.HidePopup (POPUPNAME_E.ChoosePopup);
					UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.SendDeleteFriend(myFriend.fId);
				}
			}
		);
	}

	public void ClickSupport()
	{
		// 우정치 최대에 도달하면
		if (EpicTales.s_Instance.m_iFriendShip >= 500)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4111));
			return;
		}

		UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.SendSupportFriend(myFriend.fId);
	}
	
	
	public void ClickTake()
	{
		// 우정치 최대에 도달하면
		if (EpicTales.s_Instance.m_iFriendShip >= 500)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4111));
			return;
		}

		// The gift id identifies which pending gift to take; index is the row position assigned by
		// the menu.
		UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.SendGetItem(index, myFriendGift.fId);
	}

	public void ClickTest()
	{
		UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.SendTestSupport(myFriend.fId);
		// SettingMenu clears the scroller and requests the whole list again right after the test
		// send coroutine starts.
		UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.SettingMenu();
	}
}
