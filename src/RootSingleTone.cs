using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Root singletone: survives scene loads and holds what the version file, the server list and the
/// connection steps leave for later scenes.
/// </summary>
public class RootSingleTone : MonoBehaviour
{
	public static RootSingleTone s_Instance = null;

	// 버전파일에서 받은 주소들
	public static string PatchPath = string.Empty;
	public static string ReceiveServerList = string.Empty;
	public static string ReceiveMaintenance = string.Empty;
	public static string ReceiveADSList = string.Empty;
	public static string URLWebViewLink = string.Empty;
	public static string URLJsonPackageList = string.Empty;
	public static string MoviePath = string.Empty;
	public static string PaymentValidateURL = string.Empty;
	public static string BoardURL = string.Empty;

	public List<ProtoServerList> ServerList = new List<ProtoServerList>();
	public ProtoServerList m_NowConnectServer = new ProtoServerList();
	public bool mb_GetServerListSuccess = false;

	public List<ProtoADSList> adsList = new List<ProtoADSList>();
	public List<ProtoPackageList> packageList = new List<ProtoPackageList>();

	public string persistantPath = string.Empty;

	// 경고팝업의 버튼이 false로 돌려놓을때까지 대기
	public bool bConnectTry = false;
	public bool bPatchTry = false;
	// false : 와이파이가 아니어도 패치 진행
	public bool bWifiMode = true;
	public bool bFirstStory = false;
	public float fVersionCheckTime = 0.0f;

	ChatConnObj m_ChatConnObj = null;

	void Awake()
	{
		if (s_Instance != null && s_Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		s_Instance = this;
		DontDestroyOnLoad(this);

		persistantPath = Application.persistentDataPath;
	}

	public void InitLanguage()
	{
		if (PlayerPrefs.HasKey("LanguageType"))
		{
			Translation.s_Instance.m_LocalizationType = (eLocalizationType)PlayerPrefs.GetInt("LanguageType");
		}
		LocalizedText.Language = EnumNames.GetName(Translation.s_Instance.m_LocalizationType);
	}

	public ChatConnObj GetChatConnObj()
	{
		return m_ChatConnObj;
	}

	public void SetChatConnObj(ChatConnObj chatConnObj)
	{
		m_ChatConnObj = chatConnObj;
	}

	/// <summary>
	/// LoginManager waits on mb_GetServerListSuccess until the list is in.
	/// </summary>
	public void GetServerList()
	{
		mb_GetServerListSuccess = false;
		StartCoroutine(CoGetServerList());
	}

	IEnumerator CoGetServerList()
	{
		WWW www = new WWW(ReceiveServerList);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			DBG.LogError("SERVERLIST WWW Error : " + www.error + " URL : " + ReceiveServerList);
			EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
			EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
			EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail, string.Empty);
			yield break;
		}

		SetServerList(www.text);
	}

	/// <summary>
	/// The list is a JSON array with one object a server, named as the fields of ProtoServerList;
	/// a port left out keeps its default. The servers are kept in ServerOrder.
	/// </summary>
	public void SetServerList(string text)
	{
		JsonArray servers = SimpleJson.SimpleJson.DeserializeObject(text) as JsonArray;

		ServerList.Clear();
		for (int i = 0; i < servers.Count; i++)
		{
			JsonObject server = servers[i] as JsonObject;
			ProtoServerList psl = new ProtoServerList();

			psl.ServerOrder = System.Convert.ToInt32(server["ServerOrder"]);
			psl.AreaCode = server["AreaCode"].ToString();
			psl.ServerName = server["ServerName"].ToString();
			psl.ServerAddr = server["ServerAddr"].ToString();
			if (server.ContainsKey("GamePort")) psl.GamePort = System.Convert.ToInt32(server["GamePort"]);
			if (server.ContainsKey("ChatPort")) psl.ChatPort = System.Convert.ToInt32(server["ChatPort"]);
			if (server.ContainsKey("Status1")) psl.Status1 = (ServerState_E)System.Convert.ToInt32(server["Status1"]);
			if (server.ContainsKey("Status2")) psl.Status2 = (ServerOtherState_E)System.Convert.ToInt32(server["Status2"]);
			if (server.ContainsKey("MaintenanceType")) psl.MaintenanceType = System.Convert.ToInt32(server["MaintenanceType"]);
			if (server.ContainsKey("MaintenanceText")) psl.MaintenanceText = server["MaintenanceText"].ToString();
			if (server.ContainsKey("WhiteIps")) psl.WhiteIps = server["WhiteIps"].ToString();
			if (server.ContainsKey("DefaultAddr")) psl.DefaultAddr = server["DefaultAddr"].ToString();

			ServerList.Add(psl);
		}
		ServerList.Sort(new SortServerOrder());

		mb_GetServerListSuccess = true;
	}

	public void setNowServer(int index)
	{
		m_NowConnectServer = ServerList[index];
	}

	/// <summary>
	/// A server under maintenance shows its maintenance text instead of connecting.
	/// </summary>
	public IEnumerator ConnectServer()
	{
		if (m_NowConnectServer.MaintenanceType != 0)
		{
			EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
			EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ServerCheckTime, m_NowConnectServer.MaintenanceText);
			yield break;
		}

		NetworkMgr.Instance.ConnectToGameServer(m_NowConnectServer.ServerAddr, m_NowConnectServer.GamePort);
	}

	/// <summary>
	/// Back to the logo scene, which checks the version and patch again; the ads and packages it
	/// reads there are added anew.
	/// </summary>
	public void Restart()
	{
		adsList.Clear();
		packageList.Clear();
		SceneManager.s_Instance.ChangeScene(SceneDefine.LOGOSCENE);
	}
}
