using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the results of the board operations and logs each one.
/// </summary>
public class BoardGUI : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void sample_getBoardListOPRDelegate(BoardErrorCode returnCode, List<Board> recomList, List<Board> boardList)
    {
        if (returnCode == BoardErrorCode.Ok)
        {
            DBG.Log("[getBoardListOPR] Success ");
        }
        else
        {
            DBG.Log("[getBoardListOPR] response FAIL. returnCode : " + returnCode);
        }

        if (null == boardList)
        {
            DBG.Log("[getBoardListOPR] BoardResult is NULL");
        }
        else
        {
            DBG.Log("[getBoardListOPR] BoardResult Total Count : " + boardList.Count);
        }
    }

    public void sample_insertBoardOPRDelegate(BoardErrorCode returnCode, Board board)
    {
        if (returnCode == BoardErrorCode.Ok)
        {
            DBG.Log("[insertBoardOPR] Success! serNo : " + board.serNo);
        }
        else
        {
            DBG.Log("[insertBoardOPR] response FAIL. returnCode : " + returnCode);
        }
    }

    public void sample_recommandBoardOPRDelegate(BoardErrorCode returnCode, long serNo, int recomCnt)
    {
        if (returnCode == BoardErrorCode.Ok)
        {
            DBG.Log("[recommandBoardOPR] Success! serNo : " + serNo + " recomCnt : " + recomCnt);
        }
        else
        {
            DBG.Log("[recommandBoardOPR] response FAIL. returnCode : " + returnCode);
        }
    }
}
