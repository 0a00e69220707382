// Stand-in for the real game server's starting grant and draws: the entries of the plain file Grant.txt (built into
// this program), which a new lord gets, and of which a draw gives the first of the kind drawn; and its mails, which a
// new lord finds in its mailbox (each with the form of the client's mail table it names); and its other lords, which
// the stand-in holds from its start, their chat lines, the guilds they hold and ask to join, and a new guild's points.
using System;
using System.Collections.Generic;
using System.IO;
using PostSystem;

namespace GameServer
{
	public static class Grant
	{
		public static readonly List<Post> Mails = new List<Post>();
		// the other lords: each one's name and heroes
		public static readonly List<KeyValuePair<string, List<short>>> Lords = new List<KeyValuePair<string, List<short>>>();
		// the chat lines: each one's lord and text
		public static readonly List<KeyValuePair<string, string>> Lines = new List<KeyValuePair<string, string>>();
		// the guilds that other lords hold: each one's name and its master's name
		public static readonly List<KeyValuePair<string, string>> Guilds = new List<KeyValuePair<string, string>>();
		// the other lords that ask to join each new guild
		public static readonly List<string> GuildAskers = new List<string>();
		// the guild points a new guild starts with
		public static int GuildPoint;
		public static readonly List<SvrRewardItem> Entries = Read();

		/// <summary>
		/// The first entry of the kind (a copy), null where the file has none.
		/// </summary>
		public static SvrRewardItem First(eItemKind kind)
		{
			SvrRewardItem entry = Entries.Find(x => TYPE_COMMON.FindType(x.Vnum) == kind);
			if (entry == null)
				return null;
			SvrRewardItem copy = new SvrRewardItem();
			copy.Vnum = entry.Vnum;
			copy.Cnt = entry.Cnt;
			return copy;
		}

		static List<SvrRewardItem> Read()
		{
			List<SvrRewardItem> entries = new List<SvrRewardItem>();
			using (Stream stream = typeof(Grant).Assembly.GetManifestResourceStream("Grant.txt"))
			using (StreamReader reader = new StreamReader(stream))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#"))
						continue;
					string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (parts[0] == "mail")
					{
						Post mail = new Post();
						PostAttach attach = new PostAttach();
						attach.vnum = int.Parse(parts[1]);
						attach.data0 = int.Parse(parts[2]);
						mail.postAttachList.Add(attach);
						mail.endTime = DateTime.UtcNow.AddDays(int.Parse(parts[3]));
						mail.formNo = int.Parse(parts[4]);
						Mails.Add(mail);
						continue;
					}
					if (parts[0] == "lord")
					{
						List<short> heroes = new List<short>();
						for (int i = 2; i < parts.Length; i++)
							heroes.Add(short.Parse(parts[i]));
						Lords.Add(new KeyValuePair<string, List<short>>(parts[1], heroes));
						continue;
					}
					if (parts[0] == "say")
					{
						Lines.Add(new KeyValuePair<string, string>(parts[1], string.Join(" ", parts, 2, parts.Length - 2)));
						continue;
					}
					if (parts[0] == "guild")
					{
						Guilds.Add(new KeyValuePair<string, string>(parts[1], parts[2]));
						continue;
					}
					if (parts[0] == "guildasker")
					{
						GuildAskers.Add(parts[1]);
						continue;
					}
					if (parts[0] == "guildpoint")
					{
						GuildPoint = int.Parse(parts[1]);
						continue;
					}
					SvrRewardItem entry = new SvrRewardItem();
					entry.Vnum = int.Parse(parts[0]);
					entry.Cnt = int.Parse(parts[1]);
					entries.Add(entry);
				}
			}
			return entries;
		}
	}
}
