// Stand-in for the game's web servers: the version server (the version file PatchManager reads at the start), the
// files it names (patch list, ads, packages, intro movie), the event page's link, a plain event page and the server
// list. It listens on this machine at the port of the version file's address (the engine stand-in's WWW sends every
// address to this machine, keeping the port). It names the client's own build as the current one, this machine's game server (the ports it is given) as
// the one server and this machine's board server (BoardServer.Port) as the board; no patch, ad, package or movie is shipped here, so the lists are empty and the movie is blank.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	public class WebServer : HttpServer
	{
		public const int Port = 27777;

		// the key the client reads the version file with (PatchManager)
		const string c_VersionKey = "YOUR_AES_KEY";

		readonly int m_gamePort;
		readonly int m_chatPort;

		public WebServer(int gamePort, int chatPort) : base(Port)
		{
			m_gamePort = gamePort;
			m_chatPort = chatPort;
		}

		protected override void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string body = null;
			if (path.StartsWith("/version/"))
				body = AES.Encrypt(VersionFile(), c_VersionKey);
			else if (path == "/serverList/list")
				body = ServerList();
			else if (path.StartsWith("/ads/") || path.StartsWith("/package/"))
				body = "[]";
			else if (path == "/patch/patchlist.txt" || path == "/movie/full.mp4")
				body = string.Empty;
			else if (path == "/event/eventLink.txt")
				body = Url("/event/?page=0");
			else if (path == "/event/")
				body = "<html><body>Event</body></html>";

			if (body == null)
				context.Response.StatusCode = 404;
			else
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			context.Response.Close();
		}

		static string Url(string path)
		{
			return "http://127.0.0.1:" + Port + path;
		}

		string VersionFile()
		{
			Dictionary<string, string> version = new Dictionary<string, string>();
			version["build"] = NetworkMgr.buildVer;
			version["patch"] = Url("/patch");
			version["serverList"] = Url("/serverList/list");
			version["ads"] = Url("/ads/");
			version["pkg"] = Url("/package/");
			version["movie"] = Url("/movie/full.mp4");
			version["boardUrl"] = "http://127.0.0.1:" + BoardServer.Port;
			return JsonSerializer.Serialize(version);
		}

		string ServerList()
		{
			Dictionary<string, object> server = new Dictionary<string, object>();
			server["ServerOrder"] = 1;
			server["AreaCode"] = "0";
			server["ServerName"] = "127.0.0.1";
			server["ServerAddr"] = "127.0.0.1";
			server["GamePort"] = m_gamePort;
			server["ChatPort"] = m_chatPort;
			server["DefaultAddr"] = "1";
			return JsonSerializer.Serialize(new object[] { server });
		}
	}
}
