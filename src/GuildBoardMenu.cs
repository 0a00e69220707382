/*
 * Runs the guild message board. SettingMenu clears the input and requests the player's guild; on
 * success, ShowBoardList clears the scroller and requests a page of posts. Each page reply appends
 * cells, and only the first page after a reload scrolls to the top. InsertBoard checks that the
 * trimmed text is 1 to 140 characters, filters slang and posts it. The post reply clears the input
 * and reloads the board. A failed guild request clears the cached guild, the player's guild id and
 * name, and switches the chat channel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GuildSystem;

public class GuildBoardMenu : MonoBehaviour
{

    public ReuseableScroller boardScroller;
    public GridLayoutGroup boardGrid;
    public RectTransform boardGridTrans;
    public InputField inputField;

    public ButtonSound moreReadBtn;
    public LocalizedText moreReadBtnText;

    /// <summary>
    /// The page size sent with every board request.
    /// </summary>
    public int getBoardListCount = 10;

    private List<Board> boardListRecv = new List<Board>();
    private string token = "notimplement";
    /// <summary>
    /// Set by ShowBoardList and cleared after the first refresh. Later pages are appended without
    /// moving the focus.
    /// </summary>
    private bool bFirstRefresh;

    public void SettingMenu()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.Show);

        inputField.text = string.Empty;

        GetMyGuildInfo();
    }

    void GetMyGuildInfo()
    {
        if (NetworkMgr.IsConnected())
            StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
    }

    public void ShowBoardList()
    {
        boardScroller.Clear();
        bFirstRefresh = true;
        GetBoardList();
    }

    public void CheckMoreReadCall()
    {
        // Enables the more-read button when the grid's local y exceeds its height minus two cell
        // heights, e.g. height 1000 and cell 100 need y above 800. Otherwise the button is
        // disabled and its text drawn at half alpha.
        if (boardGridTrans.localPosition.y > boardGridTrans.sizeDelta.y - (boardGrid.cellSize.y * 2))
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


    public void GetBoardList(bool bRelay = false)
    {

        // bRelay is passed through to the request; ShowBoardList calls this with the default
        // false.
        if (NetworkMgr.IsConnected())
            StartCoroutine(BoardMgr.s_Instance.boardSyncOPR(1, token, RootSingleTone.BoardURL, 0, UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, bRelay, getBoardListCount, getBoardListOPRDelegate));
    }

    void RefreshBoardList()
    {
        for (int i = 0; i < boardListRecv.Count; i++)
        {
            BoardWrittenCellInfo newInfo = new BoardWrittenCellInfo();
            newInfo.serNo = (int)boardListRecv[i].serNo;
            newInfo.userNameStr = boardListRecv[i].userName;
            newInfo.recomNum = boardListRecv[i].recom;
            // True when the author's id equals the guild master's id. The cell uses this flag to
            // show its marker and shift the name.
            newInfo.bRecommand = (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == boardListRecv[i].id) ? true : false;
            // Taken from the scroller count before the add, so indexes keep counting 0, 1, 2
            // across appended pages.
            newInfo.idx = newInfo.normalIdx = boardScroller.Count;
            newInfo.userId = (int)boardListRecv[i].id;
            newInfo.bodyStr = boardListRecv[i].body;

            boardScroller.Add(newInfo);
        }

        if (bFirstRefresh)
        {
            boardScroller.FocusIndex(0);
            bFirstRefresh = false;
        }
    }

    public void InsertBoard()
    {
        string inputStr = inputField.text.Trim();
        // Length is measured after trimming, so whitespace-only input counts as empty. A
        // 141-character post is rejected.
        if (inputStr.Length < 1)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            // 작성하실 내용이 없습니다.
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4209));
            return;
        }
        else if (inputStr.Length > 140)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            // 입력하실 수 있는 글자수를 초과하였습니다.
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4197));
            return;
        }

        if (NetworkMgr.IsConnected())
        {
            // Slang is filtered only on the connected path, right before the text is sent.
            inputStr = EpicTales.s_Instance.slang.filter(inputStr);
            StartCoroutine(BoardMgr.s_Instance.insertBoardOPR(1, token, RootSingleTone.BoardURL, UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, EpicTales.s_Instance.m_Id, EpicTales.s_Instance.m_playerName, inputStr, insertBoardOPRDelegate));
        }
            
    }

    public void getBoardListOPRDelegate(BoardErrorCode returnCode, List<Board> recomList, List<Board> boardList)
    {
        if (returnCode == BoardErrorCode.Ok)
        {
            DBG.Log("[getBoardListOPR] Success ");
        }
        else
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

        // A null list becomes empty, and the refresh runs even on an error code, appending
        // nothing.
        boardListRecv = boardList ?? new List<Board>();

        RefreshBoardList();
    }

    public void insertBoardOPRDelegate(BoardErrorCode returnCode, Board boardRemain)
    {
        if (returnCode == BoardErrorCode.Ok)
        {
            DBG.Log("[insertBoardOPR] Success! ");
        }
        else
        {
            DBG.Log("[insertBoardOPR] response FAIL. returnCode : " + returnCode);
        }

        // The input is cleared and the board reloaded whatever the return code.
        inputField.text = string.Empty;

        ShowBoardList();

    }

    public void getMyGuildOPRDelegate(sbyte returnCode, Guild myGuild)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[getMyGuildOPR] Success! ");

            ShowBoardList();

            // Only the guild master triggers SwitchButton(true); this method never calls it with
            // false.
            if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
                UIManager.s_Instance.m_AllianceMenu.SwitchButton(true);

        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);

            // Failure drops every local trace of the guild. Only NotBelongGuild also rebuilds the
            // alliance menu.
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = null;

            EpicTales.s_Instance.myGuildId = 0;
            EpicTales.s_Instance.myGuildName = string.Empty;
            RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();

            if (returnCode == (int)GuildErrorCode.NotBelongGuild)
            {
                UIManager.s_Instance.m_AllianceMenu.SettingMenu();
            }
        }
    }

}
