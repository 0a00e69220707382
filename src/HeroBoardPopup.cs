/*
 * Runs a per-hero message board. The popup fetches posts from the board server and lists them in a
 * reusable scroller, recommended posts first. It also lets the player post, recommend a post and
 * load further pages with a read-more button. Requests go through BoardMgr coroutines. The list
 * callback stores both lists, and RefreshBoardList turns them into BoardWrittenCellInfo entries
 * added to the scroller. Each BoardWrittenCell draws one entry and sends its recommend click back
 * to the popup by scroller index. clickIdx carries that index from the request to its response.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One visible row. OnVisible hands it the entry it now shows, and the row is redrawn from that
/// entry each time.
/// </summary>
public class BoardWrittenCell : MonoBehaviour
{
	public LocalizedText bodyText;
	public LocalizedText userNameText;
	public LocalizedText recomNumText;
	public GameObject recomText;
	
	[HideInInspector]public int myListIdx = 0;
	
	BoardWrittenCellInfo myInfo;
	
	/// <summary>
	/// Name label x positions: -75 when the recommended marker is shown, -145 when it is hidden.
	/// </summary>
	float recomX = -75f;
	float normalX = -145f;

	#region OnVisible Method
	
	public void OnVisible(BoardWrittenCellInfo info)
	{
		myInfo = info;

		SettingCell();
	}

	void SettingCell()
	{
		userNameText.text = myInfo.userNameStr;
		recomNumText.text = string.Format("{0} {1}", Translation.GetStr(4201), myInfo.recomNum);
		bodyText.text = myInfo.bodyStr;
		recomText.SetActive(myInfo.bRecommand);

		// The y value is copied from the marker, so the name stays on the marker's line.
		userNameText.transform.localPosition = new Vector3((myInfo.bRecommand == true) ? recomX : normalX, recomText.transform.localPosition.y, 0f);
	}
	
	#endregion
	
	public void ClickRecom()
	{
		// Passes idx, the entry's position in the scroller; the popup looks up the serNo from it.
		UIManager.s_Instance.m_HeroBoardPopup.RecomWritten(myInfo.idx);
	}
}

/// <summary>
/// Row data. idx is the scroller position. recomIdx is set only on recommended entries, and
/// normalIdx only on ordinary ones, where it counts from 0 after the recommended block.
/// </summary>
public class BoardWrittenCellInfo
{
	public int serNo;
	public string userNameStr = string.Empty;
	public string bodyStr = string.Empty;
	public int recomNum = 0;
	public int idx = 0;
	public bool bRecommand = false;
	public int recomIdx = 0;
	public int normalIdx = 0;
	public int userId = -1;
}

public class HeroBoardPopup : UIPopup
{
	public LocalizedText heroNameText;
	public ReuseableScroller boardScroller;
	public RectTransform boardGridTrans;
	public GridLayoutGroup boardGrid;
	public Image heroIcon;
	public InputField inputField;

	public Image allBtnImage;
	public Image recomBtnImage;
	public ButtonSound moreReadBtn;
	public LocalizedText moreReadBtnText;

	public Sprite enableSprite;
	public Sprite disableSprite;
	
	/// <summary>
	/// Set by ShowBoardList so the next list response rebuilds the list with the recommended block;
	/// later responses only append.
	/// </summary>
	bool bFirstRefresh = false;
	
	List<Board> boardListRecv = new List<Board>();
	List<Board> recomListRecv = new List<Board>();
	
	int clickIdx = -1;
	string token = "notimplement";
	/// <summary>
	/// Chooses the tab. It is sent as the 0/1 flag of the list request and picks the button
	/// sprites.
	/// </summary>
	bool bRecommand = false;
	int selectHeroVNum;

	/// <summary>
	/// Number of posts asked for in each list request.
	/// </summary>
	public int getBoardListCount = 10;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroBoardPopup);
	}
	
	/// <summary>
	/// boardId % 2000 is the hero key, so both 2015 and 15 give 15. If that hero's grade is 5 or
	/// more, its name and icon come from key 15; otherwise they come from 2015. An unknown key
	/// shows a notice and closes the popup without loading.
	/// </summary>
	public void SettingPopup(int boardId)
	{
		if(EpicTales.s_Instance.baseObjDic.ContainsKey(boardId%2000))
		{
			int heroIdGetKey = EpicTales.s_Instance.baseObjDic[boardId%2000].m_iGrade >= 5 ? boardId%2000 : boardId%2000 + 2000;
			heroNameText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroIdGetKey].heroNameID);
			heroIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroIdGetKey].heroIcon);
			selectHeroVNum = boardId%2000;
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4195));
			HidePopup();
			return;
		}

		inputField.text = string.Empty;
		ShowBoardList(false);
	}

	/// <summary>
	/// Clears the scroller and paging state, then asks for the first page; used on opening and when
	/// switching tabs.
	/// </summary>
	public void ShowBoardList(bool bRecom)
	{
		boardScroller.Clear();
		clickIdx = -1;
		bFirstRefresh = true;
		bRecommand = bRecom;

		RefreshBtns();
		GetBoardList();
	}

	/// <summary>
	/// Example: with a grid height of 1000 and a cell height of 100, the button turns on once y
	/// passes 800. While it is off, the text is drawn at half alpha.
	/// </summary>
	public void CheckMoreReadCall()
	{
		// position.y 자체는 0부터 시작하는데 숫자가 커진다.0보다크게...
		// sizeDelta.y는 grid전체의 크기다.
		// cellSize는 말 그대로 한셀의 높이다.(한줄이다)

		// 즉 첫화면에서는 position.y가 0으로 되어있고, 거기서 y만큼 위로 올라갈수있다는 이야기임. 끝까지 올라가면 sizeDelta.y와 같아진다.
		//그런데 sizeDelta.y는 전체이기 때문에 화면에 보이는 부분을 뺀만큼이 전체가 되는것이다. 마지막 한줄 더보기는 cellSize.y로만 빼주면된다
		if(boardGridTrans.localPosition.y > boardGridTrans.sizeDelta.y - (boardGrid.cellSize.y * 2) )
		{
			moreReadBtn.interactable = true;
			moreReadBtnText.color = new Color(moreReadBtnText.color.r, moreReadBtnText.color.g, moreReadBtnText.color.b, 1f);
		}
		else
		{
			moreReadBtn.interactable = false;
			moreReadBtnText.color = new Color(moreReadBtnText.color.r, moreReadBtnText.color.g, moreReadBtnText.color.b, 0.5f);
		}
	}

	/// <summary>
	/// bRelay is false for the first page and true when asking for following pages. The reply goes
	/// to getBoardListOPRDelegate; when not connected nothing is sent.
	/// </summary>
	public void GetBoardList(bool bRelay = false)
	{
		if(NetworkMgr.IsConnected())
		{
			byte bLogin = bRecommand ? (byte)1 : (byte)0;
			StartCoroutine(BoardMgr.s_Instance.boardSyncOPR(0, token, RootSingleTone.BoardURL, bLogin, selectHeroVNum, bRelay, getBoardListCount, getBoardListOPRDelegate ));
		}
	}

	void RefreshBtns()
	{
		allBtnImage.sprite = bRecommand ? disableSprite : enableSprite;
		recomBtnImage.sprite = bRecommand ? enableSprite : disableSprite;
	}
	
	/// <summary>
	/// Each entry's idx is the scroller count at the moment it is added. With 2 recommended and 3
	/// ordinary posts, the recommended posts get idx 0 and 1 (recomIdx equal to idx), and the
	/// ordinary posts get idx 2, 3, 4 with normalIdx 0, 1, 2. Later pages add ordinary posts only,
	/// and normalIdx subtracts the recommended count of the latest response.
	/// </summary>
	void RefreshBoardList()
	{
		if(bFirstRefresh == true)
		{
			for(int i=0 ; i<recomListRecv.Count ; i++)
			{
				BoardWrittenCellInfo info = new BoardWrittenCellInfo();
				info.serNo = (int)recomListRecv[i].serNo;
				info.userNameStr = recomListRecv[i].userName;
				info.recomNum = (int)recomListRecv[i].recom;
				info.bRecommand = true;
				info.recomIdx = info.idx = boardScroller.Count;
				info.bodyStr = recomListRecv[i].body;
				info.userId = (int)recomListRecv[i].id;
				boardScroller.Add(info);
			}
			
			for(int i=0 ; i<boardListRecv.Count ; i++)
			{
				BoardWrittenCellInfo info = new BoardWrittenCellInfo();
				info.serNo = (int)boardListRecv[i].serNo;
				info.userNameStr = boardListRecv[i].userName;
				info.recomNum = (int)boardListRecv[i].recom;
				info.bRecommand = false;
				info.idx = boardScroller.Count;
				info.normalIdx = boardScroller.Count - recomListRecv.Count;
				info.userId = (int)boardListRecv[i].id;
				info.bodyStr = boardListRecv[i].body;
				boardScroller.Add(info);
			}
			DBG.Log(boardScroller.Count);
			bFirstRefresh = false;
			boardScroller.FocusIndex(0);
		}
		else
		{
			for(int i=0 ; i<boardListRecv.Count ; i++)
			{
				BoardWrittenCellInfo info = new BoardWrittenCellInfo();
				info.serNo = (int)boardListRecv[i].serNo;
				info.userNameStr = boardListRecv[i].userName;
				info.recomNum = (int)boardListRecv[i].recom;
				info.bRecommand = false;
				info.idx = boardScroller.Count;
				info.normalIdx = boardScroller.Count - recomListRecv.Count;
				info.userId = (int)boardListRecv[i].id;
				info.bodyStr = boardListRecv[i].body;
				boardScroller.Add(info);
			}
			DBG.Log("Relay BoardListRecv Count = " + boardListRecv.Count);
		}
		// Runs after every fill, because the grid size has changed.
		CheckMoreReadCall();
	}

	#region ClickEvent
	
	// 게시판 등록.
	public void InsertBoard()
	{
		// 내용 필터링
		string filterBody = inputField.text.Trim();
		// The text is trimmed first, so text made only of spaces counts as empty. The
		// 100-character limit is checked before the slang filter runs, and the filtered text is
		// what gets sent.
		if(filterBody.Length < 1)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4196));
			return;
		}

		if(filterBody.Length > 100)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4197));
			return;
		}

		if(NetworkMgr.IsConnected())
		{
			filterBody = EpicTales.s_Instance.slang.filter(filterBody);
			StartCoroutine(BoardMgr.s_Instance.insertBoardOPR(0, token, RootSingleTone.BoardURL, selectHeroVNum, EpicTales.s_Instance.m_Id, EpicTales.s_Instance.m_playerName, filterBody, insertBoardOPRDelegate));
		}
	}
	
	// 게시물 추천.
	public void RecomWritten(int idx)
	{
		if(NetworkMgr.IsConnected())
		{
			// Saved before the request so the response updates the entry that was clicked.
			clickIdx = idx;
			BoardWrittenCellInfo info = boardScroller[idx] as BoardWrittenCellInfo;
			StartCoroutine(BoardMgr.s_Instance.recommandBoardOPR(token, RootSingleTone.BoardURL, selectHeroVNum, info.serNo, EpicTales.s_Instance.m_Id, recommandBoardOPRDelegate));
		}
	}
	
	#endregion
	
	#region Response
	
	/// <summary>
	/// A failure code does not stop the update: whatever lists arrived are stored and shown.
	/// </summary>
	public void getBoardListOPRDelegate(BoardErrorCode returnCode, List<Board> recomList, List<Board> boardList)
	{
		if ((int)returnCode == (int)BoardErrorCode.OK) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[getBoardListOPR] Success ");
			
		} 
		else // 실패했을 경우
		{
			DBG.Log("[getBoardListOPR] response FAIL. returnCode : " + returnCode);
		}
		
		if (boardList == null) 
		{
			DBG.Log("[getBoardListOPR] BoardResult is NULL");
		} 
		else 
		{
			DBG.Log("[getBoardListOPR] BoardResult Total Count : " + boardList.Count);
		}
		
		// The lists are stored even on failure; a null list is stored as an empty one.
		recomListRecv = recomList ?? new List<Board>();
		boardListRecv = boardList ?? new List<Board>();
		
		RefreshBoardList();
	}

	/// <summary>
	/// Whatever the result, this switches to the all-posts tab, clears the input and reloads from
	/// the first page.
	/// </summary>
	public void insertBoardOPRDelegate (BoardErrorCode returnCode, Board boardRemain)
	{
		if ((int)returnCode == (int)BoardErrorCode.OK) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[insertBoardOPR] Success! ");
		} 
		else // 실패했을 경우
		{
			DBG.Log("[insertBoardOPR] response FAIL. returnCode : " + returnCode);
		}

		bRecommand = false;
		inputField.text = string.Empty;	
		ShowBoardList(bRecommand);
	}

	/// <summary>
	/// AlreadyRecommand, NotExist and CantRecommand each show their own notice; other failure codes
	/// are only logged. On success the local count goes up by one, recomCnt is not used, and only
	/// that row is redrawn.
	/// </summary>
	public void recommandBoardOPRDelegate(BoardErrorCode returnCode, long serNo, int recomCnt)
	{
		if ((int)returnCode == (int)BoardErrorCode.OK) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[recommandBoardOPR] Success! serNo : " + serNo + " recomCnt : " + recomCnt);
		} 
		else // 실패했을 경우
		{
			DBG.Log("[recommandBoardOPR] response FAIL. returnCode : " + returnCode);
			switch(returnCode)
			{
			case BoardErrorCode.AlreadyRecommand:
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4198));
				break;
			case BoardErrorCode.NotExist:
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4199));
				break;
				
			case BoardErrorCode.CantRecommand:
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4200));
				break;
			}
			return;
		}

		BoardWrittenCellInfo cellInfo = boardScroller[clickIdx] as BoardWrittenCellInfo;
		cellInfo.recomNum++;
		boardScroller.RefreshIndex(clickIdx);
	}

	#endregion
}
