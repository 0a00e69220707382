/*
 * Drives the cooperative friend list: loading it, deleting friends, sending and taking gifts, and
 * the two bulk buttons. SettingMenu clears the scroller and requests a full friend sync. Its
 * delegate builds cell infos into tempCellInfoList and then requests the gift sync, whose delegate
 * attaches gifts by fId and moves the rows into the scroller, so the two responses must arrive in
 * that order. Each action starts a FriendMgr coroutine only when connected. Its delegate then
 * patches the scroller's cell infos in place, adds to m_iFriendShip and redraws.
 * RefreshAllSuportAllRecvBtn recomputes the bulk buttons after each change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CooperativeMemberMenu : MonoBehaviour
{
	public LocalizedText	friendCntText;
	public LocalizedText	deleteFriendCntText;
	public ButtonSound		allSupportBtn;
	public ButtonSound		allRecvBtn;
	public ReuseableScroller friendListScroller;

	int nowFriendCnt;
	/// <summary>
	/// Deletions already used out of 10, derived as 10 minus the count the server reports.
	/// </summary>
	int nowDeleteCnt;
	/// <summary>
	/// Holds friend rows between the friend-list response and the gift-list response; they reach
	/// the scroller only when the gift delegate runs.
	/// </summary>
	List<CooperativeMemberCellInfo> tempCellInfoList = new List<CooperativeMemberCellInfo> ();

	void Awake()
	{
		// Both counters are still zero here, so the labels read 0/50 and 0/10 until the first sync
		// answers.
		friendCntText.text = string.Format ("{0}/{1}", nowFriendCnt, 50);

		deleteFriendCntText.text = string.Format ("{0} {1}/{2}", Translation.GetStr (4107), nowDeleteCnt, 10);
		RefreshAllSuportAllRecvBtn ();
	}

	public void SettingMenu()
	{
		if (NetworkMgr.IsConnected ())
		{
			// Clearing first means the list stays empty until both the friend and gift syncs
			// succeed.
			friendListScroller.Clear ();
			StartCoroutine(FriendMgr.s_Instance.myFriendSyncOPR (eSyncReqType.AllSync,
				getFriendListOPRDelegate));
		}
	}

	public void SendDeleteFriend(long id)
	{
		if (NetworkMgr.IsConnected ())
		{

			// 삭제 카운트 10회 이상이면 (하루10회 제한)
			if (nowDeleteCnt == 10)
			{
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4110));
			}
			else
			{
				long delTargetId = id;

				StartCoroutine(FriendMgr.s_Instance.deleteFriendOPR (delTargetId,
					deleteFriendOPRDelegate));
			}

		}
	}
	
	public void SendSupportFriend(long id)
	{
		// 우정치 체크 : 호출부에서


		long sendTargetId = id;


		if (NetworkMgr.IsConnected ())
		{
			StartCoroutine(FriendMgr.s_Instance.sendGiftOPR (sendTargetId,
				10, sendGiftOPRDelegate));
		}
	}

	public void SendAllSupport()
	{
		// 우정치 최대에 도달하면
		if (EpicTales.s_Instance.m_iFriendShip >= 500)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4111));
			return;
		}


		if (NetworkMgr.IsConnected ())
		{
			StartCoroutine(FriendMgr.s_Instance.
                sendGiftAllOPR(10, sendGiftAllOPRDelegate));
		}
	}
	
	public void SendTestSupport(long id)
	{

		if (NetworkMgr.IsConnected ())
		{
			// Runs without a completion delegate, so nothing here updates the rows; ClickTest
			// reloads the list instead.
			StartCoroutine(FriendMgr.s_Instance.sendGiftOPRTest (id, 
				10));
		}
	}

	public void SendGetItem(int CellIndex, long id)
	{
		if (NetworkMgr.IsConnected ())
		{
			long takenGiftId = id;

			// The delegate locates the affected rows by friend id, not by cell index.
			StartCoroutine(FriendMgr.s_Instance.takeGiftOPR (takenGiftId,
				takeGiftOPRDelegate));
		}
	}

	
	public void GetAllItem()
	{
		// 우정치 최대에 도달하면
		if (EpicTales.s_Instance.m_iFriendShip >= 500)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4111));
			return;
		}

		if (NetworkMgr.IsConnected ())
		{
			StartCoroutine(FriendMgr.s_Instance.takeGiftAllOPR (takeGiftAllOPRDelegate));
		}
	}

	#region Delegate

	public void getFriendListOPRDelegate(sbyte returnCode, List<FriendSystem.MyFriend> friendList,
	                                            short deleteCount, TimeSpan remainDelCountInitTime, int updateCnt)
	{
		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[getFriendListOPR] Success ");
			DBG.Log ("[getFriendListOPR] deleteRemainCount : " + deleteCount);
			DBG.Log ("[getFriendListOPR] DeleteInitRemain : " + remainDelCountInitTime.ToString ());

			nowFriendCnt = friendList.Count;
			friendCntText.text = string.Format ("{0}/{1}", nowFriendCnt, 50);

			// With a reported deleteCount of 7, nowDeleteCnt becomes 3 and the label shows "3/10".
			nowDeleteCnt = 10 - deleteCount;
			deleteFriendCntText.text = string.Format ("{0} {1}/{2}", Translation.GetStr (4107), nowDeleteCnt, 10);

			// Send-all is made non-interactable when the friend list is empty.
			if (friendList.Count <= 0)
			    allSupportBtn.interactable = false;
			else
				allSupportBtn.interactable = true;


			// 친구리스트 출력
			DBG.Log ("[getFriendListOPR] FriendResult Total Count : " + friendList.Count);
			// Cleared before refilling so rows from an earlier sync are not carried over; rows are
			// numbered 0 to n-1 in server order.
			tempCellInfoList.Clear ();
			for (int i = 0; i < friendList.Count; ++i)
			{
				CooperativeMemberCellInfo cellInfo = new CooperativeMemberCellInfo();
				cellInfo.myFriend = friendList [i];
				cellInfo.index = i;
				tempCellInfoList.Add(cellInfo);
			}



			// If disconnected at this point, the gift sync never starts, so the rows stay in
			// tempCellInfoList and the scroller stays empty.
			if (NetworkMgr.IsConnected ())
			{
				// 이 구문 delegate 안에서 RefreshAllSuportAllRecvBtn() 호출됨

				StartCoroutine(FriendMgr.s_Instance.friendGiftSyncOPR (eSyncReqType.AllSync,
					getFriendGiftListOPRDelegate));
			}
		}
		else
		{
			DBG.Log ("[getFriendListOPR] response FAIL. returnCode : " + returnCode.ToString());
		}
	}

	public void deleteFriendOPRDelegate(sbyte returnCode, FriendSystem.MyFriend friend, 
	                                           short deleteCount, TimeSpan remainDelCountInitTime, List<FriendSystem.MyFriend> myFriendList)
	{
		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[deleteFriendOPR] Success! ");
			DBG.Log ("[deleteFriendOPR] deleteRemainCount : " + deleteCount);
			DBG.Log ("[getFriendListOPR] DeleteInitRemain : " + remainDelCountInitTime.ToString ());

			nowFriendCnt = myFriendList.Count;
			friendCntText.text = string.Format ("{0}/{1}", nowFriendCnt, 50);
			
			nowDeleteCnt = 10 - deleteCount;
			deleteFriendCntText.text = string.Format ("{0} {1}/{2}", Translation.GetStr (4107), nowDeleteCnt, 10);

			DBG.Log ("[deleteFriendOPR] Success. delete Id : " + friend.fId);
			// The delete response carries friends but not gifts, so current rows are snapshotted
			// to carry each friend's pending gift over by fId. For example, rows A, B and C with a
			// gift on C: deleting B rebuilds A at index 0 and C at index 1, still holding its
			// gift.
			List<CooperativeMemberCellInfo> oldCellInfoList = new List<CooperativeMemberCellInfo> ();
			for (int i = 0; i < friendListScroller.Count; ++i)
				oldCellInfoList.Add ((CooperativeMemberCellInfo)friendListScroller [i]);
			friendListScroller.Clear ();
			for (int i = 0; i < myFriendList.Count; ++i)
			{
				CooperativeMemberCellInfo cellInfo = new CooperativeMemberCellInfo();
				cellInfo.myFriend = myFriendList [i];
				cellInfo.index = i;
				for (int j = 0; j < oldCellInfoList.Count; ++j)
				{
					if (oldCellInfoList[j].myFriend.fId == myFriendList[i].fId)
					{
						cellInfo.myFriendGift = oldCellInfoList[j].myFriendGift;
						break;
					}
				}
				friendListScroller.Add(cellInfo);
			}


			RefreshAllSuportAllRecvBtn ();
			
		}
		else
		{
			DBG.Log ("[deleteFriendOPR] response FAIL. returnCode : " + returnCode.ToString());
		}
	}

	// 내 친구 데이터를 완전 싱크를 맞추기 위해서 Singleton의 Handler를 거치지 않고 여기서 직접 처리
	// 이 구문 delegate 안에서 RefreshAllSuportAllRecvBtn() 호출됨

	public void sendGiftOPRDelegate(sbyte returnCode, 
	                                         FriendSystem.MyFriend friend)
	{
		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[sendGiftOPR] Success! ");

			// Only the first row with the returned friend's fId is replaced and redrawn.
			// Friendship and the achievement count rise by one only when such a row exists.
			for (int i = 0; i < friendListScroller.Count; ++i)
			{
				if (((CooperativeMemberCellInfo)friendListScroller [i]).myFriend.fId == friend.fId)
				{
					((CooperativeMemberCellInfo)friendListScroller [i]).myFriend = friend;
					friendListScroller.RefreshIndex (i);

					// 업적 획득 : 친구에게 기부하기
					EpicTales.s_Instance.AchievementUpdate (64, 1);

					EpicTales.s_Instance.m_iFriendShip += 1;
					GoodsCanvas.s_Instance.RefreshMain( false );
					break;
				}
			}
			
			
			RefreshAllSuportAllRecvBtn ();
		}
		else
		{
			DBG.Log ("[sendGiftOPR] response FAIL. returnCode : " + returnCode.ToString());
		}

		// Logs the outcome whatever the returnCode was.
		if (friend == null)
			DBG.Log ("[sendGiftOPR] Result is NULL");
		else
			DBG.Log ("[sendGiftOPR] Success. sendGift Id : " + friend.fId);
	}


	public void sendGiftAllOPRDelegate(sbyte returnCode, List<FriendSystem.MyFriend> friendList)
	{
		DBG.Log ("[sendGiftAllOPR] Count : " + friendList.Count);

		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[sendGiftAllOPR] Success! ");

			// Each row is matched against the returned list, and every match replaces the row's
			// friend and adds one friendship point and one achievement step. For example, five
			// rows with three matching returned friends give +3.
			for (int n = 0; n < friendListScroller.Count; ++n)
			{
				for (int i = 0; i < friendList.Count; ++i)
				{
					if (((CooperativeMemberCellInfo)friendListScroller [n]).myFriend.fId == friendList[i].fId)
					{
						((CooperativeMemberCellInfo)friendListScroller [n]).myFriend = friendList[i];

						// 업적 획득 : 친구에게 기부하기
						EpicTales.s_Instance.AchievementUpdate (64, 1);

						EpicTales.s_Instance.m_iFriendShip += 1;
						break;
					}
				}

			}

			
			GoodsCanvas.s_Instance.RefreshMain( false );

			friendListScroller.RefreshAll ();

		    RefreshAllSuportAllRecvBtn ();
		}
		else if (returnCode == (sbyte)NK.ResultCode.Network_Timeout_Time_Over)
		{
			for (int n = 0; n < friendListScroller.Count; ++n)
			{
				for (int i = 0; i < friendList.Count; ++i)
				{
					if (((CooperativeMemberCellInfo)friendListScroller [n]).myFriend.fId == friendList[i].fId)
					{
						((CooperativeMemberCellInfo)friendListScroller [n]).myFriend = friendList[i];

						// 업적 획득 : 친구에게 기부하기
						EpicTales.s_Instance.AchievementUpdate (64, 1);

						EpicTales.s_Instance.m_iFriendShip += 1;
						break;
					}
				}
				
			}
			
			
			GoodsCanvas.s_Instance.RefreshMain( false );

			friendListScroller.RefreshAll ();

			RefreshAllSuportAllRecvBtn ();
		}
		else
		{
			DBG.Log ("[sendGiftAllOPR] response FAIL. returnCode : " + returnCode.ToString());
		}
	}

	// 이 구문 delegate 안에서 RefreshAllSuportAllRecvBtn() 호출됨
	public void getFriendGiftListOPRDelegate(sbyte returnCode, List<FriendSystem.FriendGift> friendGiftList, int updateCnt)
	{
		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[getFriendGiftListOPR] Success ");

			// 협력기부 튜토리얼 진행중이면 데이터를 리스트에 다 박기 전에 클릭을 너무 빨리해서 에러 발생
			for (int i = 0; i < tempCellInfoList.Count; ++i)
			{
				// Each row gets only the first gift with the same fId; rows without a gift are
				// still added to the scroller.
				for (int j = 0; j < friendGiftList.Count; ++j)
				{
					if (tempCellInfoList[i].myFriend.fId == friendGiftList[j].fId)
					{
						// 선물이 존재하는 정보를 채워준다.
						tempCellInfoList[i].myFriendGift = friendGiftList[j];
						break;
					}
				}
				
				friendListScroller.Add(tempCellInfoList[i]);
			}

			// (협력기부)튜토리얼의 같형튜토 사고 방지
			friendListScroller.FocusIndex(0);
			
			RefreshAllSuportAllRecvBtn ();
			
			// 데이터가 다 출력되어 지운다.
			tempCellInfoList.Clear ();

			// 튜토리얼 : '협력기부, 12.협력기부하기'
			if (EpicTales.IsTutorial (13))
			{
				EpicTales.s_Instance.StartCoroutine( EpicTales.s_Instance.coEndTutorial( 13 ) );
			}
		}
		else
		{
			DBG.Log ("[getFriendGiftListOPR] response FAIL. returnCode : " + returnCode.ToString());
		}
		
		// A negative updateCnt is logged as a sync failure; otherwise it is logged against the
		// gift count.
		if (updateCnt < 0)
		{
			DBG.Log (string.Format ("(SyncFail:{0})", returnCode.ToString()));
		}
		else
		{
			DBG.Log (string.Format ("(UpdateCnt:{0} / {1})", updateCnt, friendGiftList.Count));
		}
		
		if (friendGiftList == null)
			DBG.Log ("[getFriendGiftListOPR] FriendGiftResult is NULL");
		else
			DBG.Log ("[getFriendGiftListOPR] FriendGiftResult Total Count : " + friendGiftList.Count);
	}

	public void takeGiftOPRDelegate(sbyte returnCode, 
	                                         FriendSystem.FriendGift friendGiftTaken, 
	                                         List<FriendSystem.FriendGift> friendGiftListRemain)
	{
		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[takeGiftOPR] Success! ");

			// The remaining-gift list is treated as the full set of pending gifts: each row gets
			// its matching remaining gift, or null. For example, rows A and B both hold gifts;
			// taking A leaves [B], so A is cleared and B is kept.
			for (int i = 0; i < friendListScroller.Count; ++i)
			{
				bool isExist = false;
				for (int j = 0; j < friendGiftListRemain.Count; ++j)
				{
					if (((CooperativeMemberCellInfo)friendListScroller [i]).myFriend.fId == friendGiftListRemain[j].fId)
					{
						((CooperativeMemberCellInfo)friendListScroller [i]).myFriendGift = friendGiftListRemain[j];
						isExist = true;
						break;
					}
				}
				
				if (!isExist)
				{
					((CooperativeMemberCellInfo)friendListScroller [i]).myFriendGift = null;
				}
			}


			friendListScroller.RefreshAll ();


			// A single take adds exactly one friendship point, applied after the rows are redrawn.
			EpicTales.s_Instance.m_iFriendShip += 1;
			GoodsCanvas.s_Instance.RefreshMain( false );
			
			RefreshAllSuportAllRecvBtn ();
		}
		else
		{
			DBG.Log ("[takeGiftOPR] response FAIL. returnCode : " + returnCode.ToString());
		}

		if (friendGiftTaken == null)
			DBG.Log ("[takeGiftOPR] Result is NULL");
		else
			DBG.Log ("[takeGiftOPR] TakeGift Success. takenGift Id : " + friendGiftTaken.fId);
	}

	public void takeGiftAllOPRDelegate(sbyte returnCode, 
	                                            List<FriendSystem.FriendGift> friendGiftListTaken,
	                                            List<FriendSystem.FriendGift> friendGiftListRemain)
	{
		DBG.Log ("[takeGiftAllOPR] Count : " + friendGiftListTaken.Count);

		if (EpicTales.s_Instance.FriendErrorCheck(returnCode))
		{
			DBG.Log ("[takeGiftAllOPR] Success! ");

			// 받은 친구 선물 데이터와 친구 리스트를 매칭시켜 클릭가능한 상태로 바꿔준다.
			for (int j = 0; j < friendListScroller.Count; ++j)
			{
				CooperativeMemberCellInfo cellInfo = (CooperativeMemberCellInfo)friendListScroller [j];

				// 선물 가능한 친구인경우
				if (cellInfo.myFriendGift != null)
				{
					for (int i = 0; i < friendGiftListTaken.Count; ++i)
					{
						// 선물 가능한 친구와 받은 선물 친구의 Id를 비교해 데이터를 널 처리한다.
						if (cellInfo.myFriendGift.fId == friendGiftListTaken[i].fId)
						{
							// 우정치 추가 시켜주고.
							EpicTales.s_Instance.m_iFriendShip += 1;
							cellInfo.myFriendGift = null;
							break;
						}
					}
				}
			}

			friendListScroller.RefreshAll ();
			RefreshAllSuportAllRecvBtn ();
		}
		else if (returnCode == (sbyte)NK.ResultCode.Network_Timeout_Time_Over)
		{
			// 받은 친구 선물 데이터와 친구 리스트를 매칭시켜 클릭가능한 상태로 바꿔준다.
			for (int j = 0; j < friendListScroller.Count; ++j)
			{
				CooperativeMemberCellInfo cellInfo = (CooperativeMemberCellInfo)friendListScroller [j];

				// 선물 가능한 친구인경우
				if (cellInfo.myFriendGift != null)
				{
					for (int i = 0; i < friendGiftListTaken.Count; ++i)
					{
						// 선물 가능한 친구와 받은 선물 친구의 Id를 비교해 데이터를 널 처리한다.
						if (cellInfo.myFriendGift.fId == friendGiftListTaken[i].fId)
						{
							// 우정치 추가 시켜주고.
							EpicTales.s_Instance.m_iFriendShip += 1;
							cellInfo.myFriendGift = null;
							break;
						}
					}
				}
			}

			friendListScroller.RefreshAll ();
			RefreshAllSuportAllRecvBtn ();
		}
		else
		{
			DBG.Log ("[takeGiftAllOPR] response FAIL. returnCode : " + returnCode.ToString());
		}
	}

	#endregion
	#region AllSupportAllRecvBtn

	/// <summary>
	/// Returns true as soon as any friend's send cooldown is at zero or below; an empty scroller
	/// gives false.
	/// </summary>
	private bool CheckHaveMyFriend()
	{
		bool isExist = false;
		for (int i = 0; i < friendListScroller.Count; ++i)
		{
			FriendSystem.MyFriend myFriend  = ((CooperativeMemberCellInfo)friendListScroller [i]).myFriend;
			float remainTime = FriendMgr.s_Instance.GetRemainTime (myFriend.sendTime).Ticks / (float)TimeSpan.TicksPerSecond;
			if (remainTime <= 0)
			{
				isExist = true;
				break;
			}
		}
		return isExist;
	}

	/// <summary>
	/// Returns true when any row holds a pending gift; an empty scroller gives false.
	/// </summary>
	private bool CheckHaveGiftFriend()
	{
		bool isExist = false;
		for (int i = 0; i < friendListScroller.Count; ++i)
		{
			if (((CooperativeMemberCellInfo)friendListScroller [i]).myFriendGift != null)
			{
				isExist = true;
				break;
			}
		}
		
		return isExist;
	}
	
	/// <summary>
	/// At most one bulk button is visible. When gifts are pending, receive-all shows if friendship
	/// is below 500 and send-all is hidden. Without gifts, receive-all is hidden and send-all shows
	/// only if some friend is off cooldown and friendship is below 500. For example, with no gifts,
	/// one friend ready and friendship 499, send-all shows; at 500 both are hidden.
	/// </summary>
	private void RefreshAllSuportAllRecvBtn()
	{
		if (CheckHaveGiftFriend ())
		{
			// 우정치 최대에 도달하면
			if (EpicTales.s_Instance.m_iFriendShip >= 500)
			{
				// 지원가능 전체 버튼 끔
				allRecvBtn.gameObject.SetActive(false);
			}
			else
			{
				// 지원가능 전체 버튼 켬
				allRecvBtn.gameObject.SetActive(true);
			}

			// 지원하기 전체 버튼 끔
			allSupportBtn.gameObject.SetActive(false);
		}
		else
		{
			// 지원가능 전체 버튼 끔
			allRecvBtn.gameObject.SetActive (false);
			
			if (CheckHaveMyFriend ())
			{
				// 우정치 최대에 도달하면
				if (EpicTales.s_Instance.m_iFriendShip >= 500)
				{
					// 지원하기 전체 버튼 끔
					allSupportBtn.gameObject.SetActive(false);
				}
				else
				{
					// 지원하기 전체 버튼 켬
					allSupportBtn.gameObject.SetActive(true);
				}
			}
			else
			{
				// 지원하기 전체 버튼 끔
				allSupportBtn.gameObject.SetActive (false);
			}
		}
	}

	#endregion

}
