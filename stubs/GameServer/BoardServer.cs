// Stand-in for the board web server (RootSingleTone.BoardURL): the hero boards, guild boards and customer center
// that BoardMgr posts its forms to. It listens on this machine and keeps the posts while it runs. A board is its
// type and target (hero or guild id); a list is newest first, a page after the last post the client has, with the
// most recommended posts (up to 3) ahead of the first page. It refuses the same text from the same writer within 10
// seconds, a recommendation of one's own post or of a post twice, and a post that is not there, with the
// BoardErrorCode of each; every answer is JSON with that "code".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace GameServer
{
	public class BoardServer : HttpServer
	{
		class Entry
		{
			public Board Board;
			public string Type;
			public string TargetId;
			public DateTime Time;
			public readonly HashSet<string> Recommenders = new HashSet<string>();
		}

		// the port of the client's own board address (RootSingleTone.BoardURL)
		public const int Port = 38080;

		readonly List<Entry> m_entries = new List<Entry>();
		long m_lastSerNo;

		public BoardServer(int port) : base(port)
		{
		}

		protected override void Answer(HttpListenerContext context)
		{
			NameValueCollection form;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				form = HttpUtility.ParseQueryString(reader.ReadToEnd());

			Dictionary<string, object> answer = Answer(context.Request.Url.AbsolutePath, form);
			if (answer == null)
				context.Response.StatusCode = 404;
			else
			{
				byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			context.Response.Close();
		}

		Dictionary<string, object> Answer(string path, NameValueCollection form)
		{
			Dictionary<string, object> answer = new Dictionary<string, object>();
			BoardErrorCode code = BoardErrorCode.Ok;
			if (path == "/board/list")
			{
				long lastSerNo = long.Parse(form["lastSerNo"]);
				List<Entry> board = m_entries.FindAll(x => x.Type == form["type"] && x.TargetId == form["targetId"]);
				board.Reverse();

				List<Entry> recom = board.FindAll(x => x.Board.recom > 0);
				recom.Sort((a, b) => b.Board.recom.CompareTo(a.Board.recom));
				answer["recomList"] = ToList(lastSerNo == 0 ? recom.GetRange(0, Math.Min(3, recom.Count)) : new List<Entry>());

				List<Entry> page = (form["login"] == "1" ? recom : board).FindAll(x => lastSerNo == 0 || x.Board.serNo < lastSerNo);
				answer["boardList"] = ToList(page.GetRange(0, Math.Min(int.Parse(form["count"]), page.Count)));
			}
			else if (path == "/board/insert" || path == "/center/insert")
			{
				if (m_entries.Exists(x => x.Board.id.ToString() == form["id"] && x.Board.body == form["body"] && DateTime.UtcNow - x.Time < TimeSpan.FromSeconds(10)))
					code = BoardErrorCode.Duplicate;
				else
				{
					Entry entry = new Entry();
					entry.Board = new Board();
					entry.Board.serNo = ++m_lastSerNo;
					entry.Board.id = long.Parse(form["id"]);
					entry.Board.userName = form["userName"];
					entry.Board.body = form["body"];
					entry.Type = path == "/center/insert" ? "center" : form["type"];
					entry.TargetId = form["targetId"];
					entry.Time = DateTime.UtcNow;
					m_entries.Add(entry);
					answer["board"] = ToJson(entry.Board);
				}
			}
			else if (path == "/board/recommand")
			{
				Entry entry = m_entries.Find(x => x.Board.serNo.ToString() == form["serNo"]);
				if (entry == null)
					code = BoardErrorCode.NotExist;
				else if (entry.Board.id.ToString() == form["id"])
					code = BoardErrorCode.CantRecommand;
				else if (!entry.Recommenders.Add(form["id"]))
					code = BoardErrorCode.AlreadyRecommand;
				else
				{
					entry.Board.recom++;
					answer["serNo"] = entry.Board.serNo;
					answer["recom"] = entry.Board.recom;
				}
			}
			else
				return null;

			answer["code"] = (int)code;
			return answer;
		}

		static List<Dictionary<string, object>> ToList(List<Entry> entries)
		{
			return entries.ConvertAll(x => ToJson(x.Board));
		}

		static Dictionary<string, object> ToJson(Board board)
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			json["serNo"] = board.serNo;
			json["id"] = board.id;
			json["userName"] = board.userName;
			json["body"] = board.body;
			json["recom"] = board.recom;
			return json;
		}
	}
}
