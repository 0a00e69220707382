/*
 * Exercises client-side plumbing without a server: PlayerPrefsMgr storage, parsing and ordering of
 * the server list with the choice of the server to connect to, copying of ProtoDataMgr tables
 * through Instantiate, AES round trips of a version file, and SimpleJSON reads of an ads list. The
 * server-list test relies on RootSingleTone being shared, so the list set on it is what
 * ServerSelectManager reads when it is activated or asked again.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CoreTests
	{
		[Fact]
		public void SavedValueIsReadBackUntilDeleted()
		{
			// Deleting first makes the read below return the given default 0 whatever an earlier
			// run left behind.
			PlayerPrefsMgr.DeleteKey("AdventurePartySlotNum");
			Assert.Equal(0, PlayerPrefsMgr.LoadValueInt("AdventurePartySlotNum", 0));

			PlayerPrefsMgr.SaveValue("AdventurePartySlotNum", 2);
			PlayerPrefsMgr.SaveValue("BannerStartPack", "2030-01-01 23:59:59");
			Assert.Equal(2, PlayerPrefsMgr.LoadValueInt("AdventurePartySlotNum", 0));
			Assert.Equal(2030, Convert.ToDateTime(PlayerPrefsMgr.LoadValueString("BannerStartPack", string.Empty)).Year);

			PlayerPrefsMgr.DeleteKey("BannerStartPack");
			Assert.False(PlayerPrefsMgr.HasKey("BannerStartPack"));
			Assert.Equal(string.Empty, PlayerPrefsMgr.LoadValueString("BannerStartPack", string.Empty));
		}

		/// <summary>
		/// The entries are out of ServerOrder order on purpose; Alpha gives no GamePort, and only
		/// Gamma is flagged DefaultAddr "1", which is what the no-saved-name case picks.
		/// </summary>
		const string c_ServerList = "[" +
			"{\"ServerOrder\":2,\"AreaCode\":\"102\",\"ServerName\":\"Beta\",\"ServerAddr\":\"127.0.0.1\",\"GamePort\":7000,\"Status1\":3}," +
			"{\"ServerOrder\":1,\"AreaCode\":\"101\",\"ServerName\":\"Alpha\",\"ServerAddr\":\"127.0.0.1\",\"DefaultAddr\":\"0\"}," +
			"{\"ServerOrder\":3,\"AreaCode\":\"103\",\"ServerName\":\"Gamma\",\"ServerAddr\":\"127.0.0.1\",\"DefaultAddr\":\"1\",\"MaintenanceType\":1}]";

		/// <summary>
		/// The object stays inactive until every serialized reference the manager uses is filled,
		/// so its start-up code only runs at the test's SetActive(true); Translation.s_Instance is
		/// set first because the manager's texts are LocalizedText components.
		/// </summary>
		static ServerSelectManager MakeServerSelect()
		{
			Translation.s_Instance = new GameObject("Translation").AddComponent<Translation>();
			GameObject go = new GameObject("ServerSelect");
			go.SetActive(false);
			ServerSelectManager ssm = go.AddComponent<ServerSelectManager>();
			ssm.mg_TutorialStartBtn = new GameObject("TutorialStart");
			ssm.mg_ReLogin = new GameObject("ReLogin");
			ssm.mt_NowServerName = new GameObject("Name").AddComponent<LocalizedText>();
			ssm.mt_NowServerStateText = new GameObject("State").AddComponent<LocalizedText>();
			ssm.mi_SelectBtnImage = new GameObject("SelectBtn").AddComponent<Image>();
			ssm.mi_SelectBtnImage.gameObject.AddComponent<AlphaAnimation>();
			return ssm;
		}

		[Fact]
		public void ServerListIsOrderedAndTheSavedServerIsChosen()
		{
			// The singleton is reused when another test already made one, so only one root exists.
			RootSingleTone root = RootSingleTone.s_Instance != null ? RootSingleTone.s_Instance : new GameObject("Root").AddComponent<RootSingleTone>();
			root.SetServerList(c_ServerList);

			Assert.True(root.mb_GetServerListSuccess);
			// The list comes back sorted by ServerOrder (1, 2, 3), not in JSON order, and Alpha's
			// missing GamePort reads as 6000.
			Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, root.ServerList.ConvertAll(s => s.ServerName).ToArray());
			Assert.Equal(6000, root.ServerList[0].GamePort);
			Assert.Equal(7000, root.ServerList[1].GamePort);

			// the name CheckConnect saved after the last connection
			PlayerPrefs.SetString("ServerName", Convert.ToBase64String(Encoding.UTF8.GetBytes("Beta")));
			// The saved name is stored as Base64 of its UTF-8 bytes, and activation matches it
			// against ServerName to choose Beta with its own port.
			ServerSelectManager ssm = MakeServerSelect();
			ssm.gameObject.SetActive(true);
			Assert.Equal("Beta", root.m_NowConnectServer.ServerName);
			Assert.Equal(7000, root.m_NowConnectServer.GamePort);

			// nothing saved: the server marked as default
			PlayerPrefs.DeleteKey("ServerName");
			// GetServerInfo re-runs the choice without reactivating, now falling back to the
			// DefaultAddr entry.
			ssm.GetServerInfo();
			Assert.Equal("Gamma", root.m_NowConnectServer.ServerName);
		}

		[Fact]
		public void ElementTableIsCopiedWithItsPrefabAndLookedUp()
		{
			GameObject prefab = new GameObject("ProtoDataMgr");
			ProtoDataMgr source = prefab.AddComponent<ProtoDataMgr>();
			EquipElement sword = new EquipElement();
			sword.EquipId = 101;
			source.equipElementDic.Add(sword.EquipId, sword);

			// as EpicTales does with the loaded PlanData/ProtoDataMgr
			ProtoDataMgr mgr = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<ProtoDataMgr>();

			// The clone carries the entry added to the prefab's component, and a lookup of an
			// unknown id returns null instead of throwing.
			Assert.Equal(1, mgr.equipElementDic.Count);
			Assert.Equal(101, mgr.GetEquipElement(101).EquipId);
			Assert.Null(mgr.GetEquipElement(999));
		}

		[Fact]
		public void VersionFileIsReadThroughAesAndAWrongKeyIsRefused()
		{
			// The same key string is used to encrypt and decrypt, so the JSON comes back
			// unchanged; "result" parses as a number whose ToString is "0".
			string file = AES.Encrypt("{\"build\":\"1.2.6\",\"patch\":\"http://localhost/patch/\",\"result\":0}", "YOUR_AES_KEY");

			SimpleJson.JsonObject version = SimpleJson.SimpleJson.DeserializeObject(AES.Decrypt(file, "YOUR_AES_KEY")) as SimpleJson.JsonObject;
			Assert.Equal("1.2.6", version["build"].ToString());
			Assert.Equal("0", version["result"].ToString());
			Assert.False(version.ContainsKey("build_rv"));

			// CBC with PKCS7 can by chance unpad a wrong key's output, but never into the text itself.
			string text;
			// TryDecrypt reports a failure through its bool and out value, so a wrong key never
			// throws here.
			Assert.False(AES.TryDecrypt(file, "PLACEHOLDER_KEY!", out text) && text.Contains("1.2.6"));
			object obj;
			Assert.False(SimpleJson.SimpleJson.TryDeserializeObject("not json", out obj));
		}

		[Fact]
		public void AdsListIsReadAsPatchManagerReadsIt()
		{
			// SimpleJSON nodes convert to string, hence int.Parse on them; a missing key compares
			// equal to null with ==, and text that is not JSON parses to null.
			SimpleJSON.JSONNode list = SimpleJSON.JSON.Parse("[{\"no\":3,\"url\":\"http://localhost/ads/a.jpg\",\"param\":{\"link\":5,\"type\":1}},{\"no\":4,\"url\":\"b.jpg\"}]");

			Assert.Equal(2, list.Count);
			Assert.Equal(3, int.Parse(list[0]["no"]));
			Assert.Equal("http://localhost/ads/a.jpg", (string)list[0]["url"]);
			Assert.Equal(5, int.Parse(list[0]["param"]["link"]));
			Assert.True(list[1]["param"] == null);
			Assert.Null(SimpleJSON.JSON.Parse("<html>"));
		}
	}
}
