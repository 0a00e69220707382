/*
 * Sends board requests to the board web server as coroutines and hands the decoded outcome to the
 * caller's callback. Each public OPR method builds a form with MakeForm, POSTs it through WWW and
 * waits for the reply. ReadResult then turns that reply into a BoardErrorCode, and board data is
 * read with ReadBoard and ReadBoardList only when the code is Ok. sig and areaCode are read when
 * each form is built, so they must hold their login values before any request is sent. Each
 * callback runs after the WWW is disposed, and only if it is not null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Hero boards (type 0), guild boards (type 1) and the customer center, kept on the board web
/// server at RootSingleTone.BoardURL. Each request is a form POST carrying the sig the game server
/// hands out at login and this server's areaCode; the answer is JSON whose "code" is a
/// BoardErrorCode. A request that gets no answer reads WWWError.
/// </summary>
public class BoardMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance that wakes up.
    /// </summary>
    public static BoardMgr s_Instance = null;

    public string sig = string.Empty;
    public int areaCode = 0;

    // 더보기(bRelay)는 게시판마다 마지막으로 받은 글 다음부터 받는다.
    private Dictionary<string, long> lastSerNoDic = new Dictionary<string, long>();

    void Awake()
    {
        // A second BoardMgr destroys its own game object, so only the first one survives scene
        // loads.
        if (s_Instance != null && s_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        s_Instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// These fields are shared by every request; token may be empty, as it is for customer center
    /// posts.
    /// </summary>
    private WWWForm MakeForm(string token)
    {
        WWWForm form = new WWWForm();
        form.AddField("token", token);
        form.AddField("sig", sig);
        form.AddField("area", areaCode.ToString());
        return form;
    }

    /// <summary>
    /// result stays null unless the reply text parses as a JSON object; a reply with no "code" key
    /// is also reported as ServerError.
    /// </summary>
    private BoardErrorCode ReadResult(WWW www, out JsonObject result)
    {
        result = null;
        if (!string.IsNullOrEmpty(www.error))
        {
            DBG.Log("[BoardMgr] WWW Error : " + www.error + " URL : " + www.url);
            return BoardErrorCode.WWWError;
        }

        object obj;
        if (SimpleJson.SimpleJson.TryDeserializeObject(www.text, out obj))
        {
            result = obj as JsonObject;
        }
        if (result == null || !result.ContainsKey("code"))
        {
            return BoardErrorCode.ServerError;
        }
        // Convert.ToInt32 accepts whatever numeric type the JSON parser produced, so a reply of
        // {"code":3} gives (BoardErrorCode)3.
        return (BoardErrorCode)Convert.ToInt32(result["code"]);
    }

    /// <summary>
    /// Anything that is not a JSON object gives null; all five keys must be present, because the
    /// dictionary indexer throws on a missing one.
    /// </summary>
    private Board ReadBoard(object obj)
    {
        JsonObject json = obj as JsonObject;
        if (json == null)
        {
            return null;
        }
        Board board = new Board();
        board.serNo = Convert.ToInt64(json["serNo"]);
        board.id = Convert.ToInt64(json["id"]);
        board.userName = json["userName"].ToString();
        board.body = json["body"].ToString();
        board.recom = Convert.ToInt32(json["recom"]);
        return board;
    }

    /// <summary>
    /// A missing key or a non-array value gives an empty list, never null.
    /// </summary>
    private List<Board> ReadBoardList(JsonObject result, string key)
    {
        List<Board> boardList = new List<Board>();
        JsonArray list = result.ContainsKey(key) ? result[key] as JsonArray : null;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                boardList.Add(ReadBoard(list[i]));
            }
        }
        return boardList;
    }

    /// <summary>
    /// bLogin 1 asks for recommended posts only. Without bRelay the list starts from the newest
    /// post; with it, after the last post received for the same board. Both lists are null on
    /// failure.
    /// </summary>
    public IEnumerator boardSyncOPR(int boardType, string token, string url, byte bLogin, int targetId, bool bRelay, int count, Action<BoardErrorCode, List<Board>, List<Board>> delegateAction)
    {
        // For example, boardType 1, targetId 42 and bLogin 0 give "1_42_0", so each board, target
        // and recommended-only flag keeps its own relay position.
        string boardKey = boardType + "_" + targetId + "_" + bLogin;
        long lastSerNo = 0;
        if (bRelay && lastSerNoDic.ContainsKey(boardKey))
        {
            lastSerNo = lastSerNoDic[boardKey];
        }

        WWWForm form = MakeForm(token);
        form.AddField("type", boardType.ToString());
        form.AddField("login", bLogin.ToString());
        form.AddField("targetId", targetId.ToString());
        form.AddField("lastSerNo", lastSerNo.ToString());
        form.AddField("count", count.ToString());

        List<Board> recomList = null;
        List<Board> boardList = null;
        BoardErrorCode returnCode;
        using (WWW www = new WWW(url + "/board/list", form))
        {
            yield return www;

            JsonObject result;
            returnCode = ReadResult(www, out result);
            if (returnCode == BoardErrorCode.Ok)
            {
                recomList = ReadBoardList(result, "recomList");
                boardList = ReadBoardList(result, "boardList");
                // Remembers the serNo of the last post received; an empty page keeps the old
                // position, so the next relay asks from the same point.
                if (boardList.Count > 0)
                {
                    lastSerNoDic[boardKey] = boardList[boardList.Count - 1].serNo;
                }
            }
        }

        // Both lists stay null unless the code was Ok.
        if (delegateAction != null)
        {
            delegateAction(returnCode, recomList, boardList);
        }
    }

    public IEnumerator insertBoardOPR(int boardType, string token, string url, int targetId, long userId, string userName, string body, Action<BoardErrorCode, Board> delegateAction)
    {
        WWWForm form = MakeForm(token);
        form.AddField("type", boardType.ToString());
        form.AddField("targetId", targetId.ToString());
        form.AddField("id", userId.ToString());
        form.AddField("userName", userName);
        form.AddField("body", body);

        // Yielding on StartCoroutine keeps this coroutine running until SendInsert has invoked the
        // callback.
        yield return StartCoroutine(SendInsert(url + "/board/insert", form, delegateAction));
    }

    /// <summary>
    /// A support ticket: typeIdx is the kind picked in the form, systemInfo the device report.
    /// </summary>
    public IEnumerator insertBoardCenterOPR(string url, int typeIdx, long userId, string userName, string title, string body, string systemInfo, Action<BoardErrorCode, Board> delegateAction)
    {
        // Customer center posts carry an empty token.
        WWWForm form = MakeForm(string.Empty);
        form.AddField("type", typeIdx.ToString());
        form.AddField("id", userId.ToString());
        form.AddField("userName", userName);
        form.AddField("title", title);
        form.AddField("body", body);
        form.AddField("systemInfo", systemInfo);

        yield return StartCoroutine(SendInsert(url + "/center/insert", form, delegateAction));
    }

    private IEnumerator SendInsert(string url, WWWForm form, Action<BoardErrorCode, Board> delegateAction)
    {
        Board board = null;
        BoardErrorCode returnCode;
        using (WWW www = new WWW(url, form))
        {
            yield return www;

            JsonObject result;
            returnCode = ReadResult(www, out result);
            // An Ok reply without a "board" key still reports Ok, with a null board.
            if (returnCode == BoardErrorCode.Ok && result.ContainsKey("board"))
            {
                board = ReadBoard(result["board"]);
            }
        }

        if (delegateAction != null)
        {
            delegateAction(returnCode, board);
        }
    }

    /// <summary>
    /// On success the callback gets the post's serNo and its new recommendation count; on failure
    /// the requested serNo and 0.
    /// </summary>
    public IEnumerator recommandBoardOPR(string token, string url, int targetId, int serNo, long userId, Action<BoardErrorCode, long, int> delegateAction)
    {
        WWWForm form = MakeForm(token);
        form.AddField("targetId", targetId.ToString());
        form.AddField("serNo", serNo.ToString());
        form.AddField("id", userId.ToString());

        // Starts as the requested serNo, so a failed request reports that value back.
        long resultSerNo = serNo;
        int recomCnt = 0;
        BoardErrorCode returnCode;
        using (WWW www = new WWW(url + "/board/recommand", form))
        {
            yield return www;

            JsonObject result;
            returnCode = ReadResult(www, out result);
            if (returnCode == BoardErrorCode.Ok)
            {
                resultSerNo = Convert.ToInt64(result["serNo"]);
                recomCnt = Convert.ToInt32(result["recom"]);
            }
        }

        if (delegateAction != null)
        {
            delegateAction(returnCode, resultSerNo, recomCnt);
        }
    }
}
