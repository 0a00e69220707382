// Stand-in for the game server's lord (account) service: the lords it makes, kept while it runs, one for each user
// (the sign-in service's id that the client sends as UserInfo.UserName). A user with no lord gets NotExist, which
// sends the client to make one; a lord is made with the name the player gives (a name in use gets
// AlreadyExistName), at level 1 and with nothing else set; the lord info request gives the user's lord.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Lords
	{
		readonly Dictionary<string, LordInfo> m_lords = new Dictionary<string, LordInfo>();
		long m_lastId;

		/// <summary>
		/// False for any request but the lord info and lord making ones; the results (the lord, then the plain
		/// values the answer carries) are null on an error.
		/// </summary>
		public bool Answer(string methodName, object[] args, out object[] results, out sbyte returnCode)
		{
			results = null;
			returnCode = 0;
			if (methodName != "sendLordInfoOPR" && methodName != "createLordInfoOPR")
				return false;

			string user = ((UserInfo)args[0]).UserName;
			lock (m_lords)
			{
				LordInfo lord;
				if (methodName == "createLordInfoOPR")
				{
					string name = (string)args[1];
					foreach (LordInfo other in m_lords.Values)
					{
						if (other.PlayerName == name)
						{
							returnCode = (sbyte)ErrorCode.AlreadyExistName;
							return true;
						}
					}
					lord = (LordInfo)Server.PlainValue(typeof(LordInfo));
					lord.Id = ++m_lastId;
					lord.PlayerName = name;
					lord.LordLevel = 1;
					lord.CreateDate = DateTime.Now;
					m_lords[user] = lord;
				}
				else if (!m_lords.TryGetValue(user, out lord))
				{
					returnCode = (sbyte)ErrorCode.NotExist;
					return true;
				}
				lord.ConTime = DateTime.Now;
				results = new object[] { lord, string.Empty, 0f, (byte)0, (byte)0 };
			}
			return true;
		}
	}
}
