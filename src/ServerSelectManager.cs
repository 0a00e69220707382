/*
 * Runs the server selection screen. On enable it takes the root singleton's server list, restores
 * the last server from a Base64 name saved in PlayerPrefs or falls back to the default entry, and
 * shows that server's name and state. Starting the game downloads and decrypts a version file when
 * at least 300 seconds have passed since the last check, compares its build and patch values with
 * the client's, and only then has the root singleton connect. A successful connection saves the
 * chosen server name for the next launch. The class also validates new user names and toggles
 * popups and buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using System.Security.Cryptography;
using SimpleJson;

public class ServerSelectManager : MonoBehaviour 
{
	const string cServerName = "ServerName";
	/// <summary>
	/// Set in Awake to the instance that woke last; ServerList reaches this manager through it.
	/// </summary>
	public static ServerSelectManager sInstance = null;

	public LogoSceneManager m_LogoSceneManager;
	public GameObject mg_CreateUserPopup;
	public GameObject mg_ReLogin;
	public GameObject mg_StartGameBtn;
	public GameObject mg_TutorialStartBtn; 

	public LocalizedText mt_NowServerName;
	public LocalizedText mt_NowServerStateText;

	public ServerList m_ServerList;

	public Image mi_SelectBtnImage;

	/// <summary>
	/// Indexed by the integer value of ServerState_E; slot 0 holds a space and the other slots are
	/// filled from translations in Awake.
	/// </summary>
	public string[] StateText = new string[6];
	/// <summary>
	/// Indexed by the integer value of ServerOtherState_E and filled the same way as StateText.
	/// </summary>
	public string[] OtherStateText = new string[5];
	
	string ms_ServerNameText = string.Empty;
	string ms_ServerOtherText = string.Empty;
	string ms_ServerStateText = string.Empty;
	
	public List<ProtoServerList> m_ProtoServerList = new List<ProtoServerList>();
	string ms_ServerServerName;
	string mi_ServerAddress;
	ServerState_E m_ServerState;
	ServerOtherState_E m_ServerOtherState;
	bool mb_isDefaultAddress;
	int mi_ServerOrder;
	string ms_WhiteIp;
	int mi_ServerCode;
	

	public string ServerName;
	
	/// <summary>
	/// Position of the current server in m_ProtoServerList; GetServerInfo and SelectServer set it,
	/// and CheckConnect and ClickServerList read it.
	/// </summary>
	int mi_NowServerIndex;

	public LocalizedText mt_ErrorMsg;
	int mi_BeforeServerIndex;

	void Awake()
	{
		// Entry i (i ≥ 1) reads string id 10306 + i - 1, so the six slots read a space and then
		// ids 10306 to 10310.
		for(int i = 0 ; i < StateText.Length ; i ++)
		{
			if(i == 0) StateText[i] = " ";
			else StateText[i] = Translation.GetStr((10306) + (i-1));
		}
		
		// The five slots read a space and then ids 10241 to 10244.
		for(int i = 0 ; i < OtherStateText.Length ; i ++)
		{
			if(i == 0) OtherStateText[i] = " ";
			else OtherStateText[i] = Translation.GetStr((10241) + (i-1));
		}
		ServerName = Translation.GetStr(10245);

		sInstance = this;
	}
	
	void OnEnable()
	{
		// Build types whose integer value is zero or more hide the tutorial button; the other
		// methods only touch that button for negative values.
		if((int)NetworkMgr.GetBuildType() >= 0)
		{
			mg_TutorialStartBtn.SetActive(false);
		}

		if(NetworkMgr.isKakao()) mg_ReLogin.SetActive(false);
		// Index values here are positions in the root singleton's ServerList, which ServerList
		// also counts when it builds its cells.
		m_ProtoServerList = RootSingleTone.s_Instance.ServerList;

		mi_SelectBtnImage.gameObject.GetComponent<AlphaAnimation>().Play(UIAnimationState_E.PingPong, true);

		// This must run after the list is assigned, because GetServerInfo indexes
		// m_ProtoServerList.
		GetServerInfo();
	}
	
	/// <summary>
	/// Fills the pattern's two placeholders with the market type and build type enum names.
	/// </summary>
	string versionLocation
	{
		get{
			string marketType = string.Empty;
			string buildType = string.Empty;

			string pattern = "http://versionserver.example:27777/version/WeAreHeros_{0}_{1}.ver";
			eMarketType marType = NetworkMgr.GetMarketType();
			eBuildType bType = NetworkMgr.GetBuildType();
			
			marketType = marType.ToString();
			buildType = bType.ToString();		

			return string.Format(pattern, marketType, buildType);
		}
	}
	
	void ConnectServer()
	{
		// When 300 or more real-time seconds have passed since fVersionCheckTime, the version file
		// is fetched first and CoGetVersion connects on success. For example, a check at 100 s and
		// a click at 350 s gives 250, so the connection starts directly.
		if(TimeManager.realtimeSinceStartup - RootSingleTone.s_Instance.fVersionCheckTime >= 300.0f)
		{
			StartCoroutine(CoGetVersion());
			return;
		}

		RootSingleTone.s_Instance.StartCoroutine(RootSingleTone.s_Instance.ConnectServer());
	}
	
	/// <summary>
	/// Sets bPatchTry and waits one frame at a time until it is cleared or the root singleton is
	/// gone, then restarts the version download if bRetry is true.
	/// </summary>
	IEnumerator CoShowError(ConnectWarningState_E state, bool bRetry)
	{
		EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
		EpicTales.s_Instance.warningPopup.Setting(state, string.Empty);
		RootSingleTone.s_Instance.bPatchTry = true;
		
		while(RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bPatchTry)
		{
			yield return null;
		}
		
		if(bRetry)
			StartCoroutine(CoGetVersion());
	}
	
	IEnumerator CoGetVersion()
	{		
		JsonObject versionJsonObj = null;
		
		// Appends a random value as the t query parameter, so every request URL differs.
		using (WWW www = new WWW(versionLocation + "?t=" + Random.value))
		{
			yield return www;
			
			// A download error shows the connect-fail warning and ends without a retry.
			if(www.error != null)
			{
				DBG.LogWarning("Version Faild : " + www.error.ToString());
				
				EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
				EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail, string.Empty);
				
				yield break;
			}
			
			bool bError = false;
			
			// An exception from decryption or parsing is caught and becomes the version-file-error
			// warning, which retries the download once the warning is cleared.
			try
			{	
				string encrypted = www.text;
				DBG.Log("str : " + encrypted);
				string decrypted = AES.Decrypt(www.text, "YOUR_AES_KEY");
				versionJsonObj = SimpleJson.SimpleJson.DeserializeObject(decrypted) as JsonObject;
			}
			catch
			{
				DBG.LogWarning("Decryption Faild");
				bError = true;
			}
			
			if(bError)
			{
				yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
				yield break;
			}			
		}
		
		// Each branch checks four things in order: the build key exists, it equals
		// NetworkMgr.buildVer, the patch key exists, and it equals RootSingleTone.PatchPath. A
		// missing key retries through CoShowError, while a mismatch shows a version-mismatch
		// warning with no retry. When this flag is set, the keys with the _rv suffix are read.
		if(NetworkMgr.isReviewVer)
		{
			if(versionJsonObj.ContainsKey("build_rv") == false)
			{
				DBG.LogWarning("version faild");
				yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
				yield break;
			}
			
			if(NetworkMgr.buildVer != versionJsonObj["build_rv"].ToString())
			{
				DBG.LogWarning("client version mismatch");
				
				EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
				EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.VersionMismatch, Translation.GetStr(10311));
				yield break;
			}
			
			if(versionJsonObj.ContainsKey("patch_rv") == false)
			{
				DBG.LogWarning("patch version faild");
				yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));			
				yield break;
			}
			
			if(RootSingleTone.PatchPath != versionJsonObj["patch_rv"].ToString())
			{
				DBG.LogWarning("client version mismatch");
				
				EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
				EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.VersionMismatch, Translation.GetStr(10312));
				
				yield break;
			}
		}
		else
		{
			if(versionJsonObj.ContainsKey("build") == false)
			{
				DBG.LogWarning("version faild");
				yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
				yield break;
			}
			
			if(NetworkMgr.buildVer != versionJsonObj["build"].ToString())
			{
				DBG.LogWarning("client version mismatch");
				
				EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
				EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.VersionMismatch, Translation.GetStr(10311));
				yield break;
			}
			
			if(versionJsonObj.ContainsKey("patch") == false)
			{
				DBG.LogWarning("patch version faild");
				yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
				yield break;
			}
			
			if(RootSingleTone.PatchPath != versionJsonObj["patch"].ToString())
			{
				DBG.LogWarning("client version mismatch");
				
				EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
				EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.VersionMismatch, Translation.GetStr(10312));
				
				yield break;
			}
		}
		
		// Reached only after all four checks in the chosen branch pass.
		RootSingleTone.s_Instance.StartCoroutine(RootSingleTone.s_Instance.ConnectServer());
	}

	/// <summary>
	/// Decodes the saved name from Base64 and UTF-8, the reverse of the encoding in CheckConnect;
	/// when no name is saved, the lookup uses string.Empty.
	/// </summary>
	public void GetServerInfo()
	{
		bool hasServerName = PlayerPrefs.HasKey(cServerName);
		if(!hasServerName)
		{
			mi_NowServerIndex = GetDefaultServerListIndex(string.Empty);
		}
		else
		{
			mi_NowServerIndex = GetDefaultServerListIndex(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(cServerName))));
		}

		m_ServerState = m_ProtoServerList[mi_NowServerIndex].Status1;

		// Any nonzero MaintenanceType replaces the reported status with Check, which SetInfo shows
		// in red.
		if(m_ProtoServerList[mi_NowServerIndex].MaintenanceType != 0)
			m_ServerState = ServerState_E.Check; 

		m_ServerOtherState = m_ProtoServerList[mi_NowServerIndex].Status2;

		RootSingleTone.s_Instance.setNowServer(mi_NowServerIndex);
		SetInfo();
	}

	/// <summary>
	/// Copies the current entry's name and looks up both state labels through their enum values,
	/// then sets the texts and colors.
	/// </summary>
	void SetInfo()
	{	
		ms_ServerServerName = m_ProtoServerList[mi_NowServerIndex].ServerName;
		ms_ServerNameText = ms_ServerServerName;
		ms_ServerOtherText = OtherStateText[(int)m_ServerOtherState];
		ms_ServerStateText = StateText[(int)m_ServerState];

		// Slot 0 of OtherStateText holds a single space, not an empty string, so state 0 still
		// takes the colored branch.
		if(ms_ServerOtherText != string.Empty)
		{
			mt_NowServerName.text = string.Format("<color=#00FFFC>{0}</color><color=white> {1}</color>", ms_ServerOtherText, ms_ServerNameText);
		}
		else
		{
			mt_NowServerName.text = ms_ServerNameText;
			mt_NowServerName.color = Color.white;
		}
		mt_NowServerStateText.text = ms_ServerStateText;
		
		
		// Check and Max show red, Busy orange, Cool yellow-green and Normal white; any other state
		// keeps the previous color.
		switch(m_ServerState)
		{
		case ServerState_E.Check:
		case ServerState_E.Max:
			
			mt_NowServerStateText.color = Color.red;
			
			break;
		case ServerState_E.Busy:
			
			mt_NowServerStateText.color = new Color(1.0f, 0.42f, 0.0f);
			
			break;
		case ServerState_E.Cool:
			
			mt_NowServerStateText.color = new Color(0.65f, 1.0f, 0.0f);
			break;
			
			
		case ServerState_E.Normal:
			mt_NowServerStateText.color = Color.white;
			break;
		}
	}

	/// <summary>
	/// The select button image stays hidden while the list panel is open; CloseServerList shows it
	/// again.
	/// </summary>
	public void ClickServerList()
	{
		m_ServerList.gameObject.SetActive(true);
		mi_SelectBtnImage.gameObject.SetActive(false);
		m_ServerList.SettingServerList(mi_NowServerIndex, m_ProtoServerList[mi_NowServerIndex]);
	}

	/// <summary>
	/// Choosing the server that is already current only closes the list. Otherwise the passed
	/// states are stored as given, the root singleton is updated, and ServerList.SelectServerCell
	/// records the index and closes the list through this manager.
	/// </summary>
	public void SelectServer(int index, ServerState_E ss, ServerOtherState_E sos)
	{
		if(mi_NowServerIndex == index)
		{
			CloseServerList();
			return;
		}

		m_ServerState = ss;
		m_ServerOtherState = sos;

		mi_NowServerIndex = index;

		RootSingleTone.s_Instance.setNowServer(mi_NowServerIndex);
		m_ServerList.SelectServerCell(mi_NowServerIndex);
		SetInfo();
	}

	public void CloseServerList()
	{
		m_ServerList.gameObject.SetActive(false);
		mi_SelectBtnImage.gameObject.SetActive(true);
	}

	public void ClickGameStart()
	{
		ConnectServer();
	}

	/// <summary>
	/// Works like ClickGameStart but sets bFirstStory on the root singleton first.
	/// </summary>
	public void ClickTutorialGameStart()
	{
		RootSingleTone.s_Instance.bFirstStory = true;
		ConnectServer();
	}

	/// <summary>
	/// Restores the buttons that ShowNewUserCreatePopup hid, then calls ReServerList on the logo
	/// scene manager.
	/// </summary>
	public void ClickReServerList()
	{
		mg_CreateUserPopup.SetActive(false);
		if(NetworkMgr.isKakao()) mg_ReLogin.SetActive(false);
		else mg_ReLogin.SetActive(true);

		if((int)NetworkMgr.GetBuildType() < 0)
		{
			mg_TutorialStartBtn.SetActive(true);
		}

		mg_StartGameBtn.SetActive(true);

		m_LogoSceneManager.ReServerList();
	}
	#region ReLogin
	public void ClickReLogin()
	{
		LanberexService.SignOut();
		m_LogoSceneManager.ReLogin();
	}
	
	public void NextStep()
	{
		m_LogoSceneManager.NextProcess();
	}
	#endregion

	/// <summary>
	/// Hides the start and relogin buttons, and the tutorial button for negative build types, while
	/// the name popup is open; ClickReServerList undoes this.
	/// </summary>
	public void ShowNewUserCreatePopup()
	{
		mg_CreateUserPopup.SetActive(true);
		mg_StartGameBtn.SetActive(false);

		if((int)NetworkMgr.GetBuildType() < 0)
		{
			mg_TutorialStartBtn.SetActive(false);
		}

		mg_ReLogin.SetActive(false);
	}
	public void ShowErrorMsg(string errorMsg)
	{
		mt_ErrorMsg.gameObject.SetActive(true);
		mt_ErrorMsg.text = errorMsg;
	}
		
	/// <summary>
	/// Only a name that passes IsValidName is sent to the server. Invalid characters and slang both
	/// show string 6075, and a length error shows 6074.
	/// </summary>
	public void CreateUser(string name)
	{
		ErrorCode errCode = IsValidName(name);
		
		if(errCode == ErrorCode.Ok)
		{
			DBG.Log(name);
			
			NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.InsertUserInfoOPR(name));
		}
		else if(errCode == ErrorCode.PlayerNameLength)
		{
			ShowErrorMsg(Translation.GetStr(6074));
		}
		else if(errCode == ErrorCode.PlayerNameInvalid)
		{
			ShowErrorMsg(Translation.GetStr(6075));
		}
		else if(errCode == ErrorCode.PlayerNameSlang)
		{
			ShowErrorMsg(Translation.GetStr(6075));
		}
	}
	
	/// <summary>
	/// Checks run in order: length, special characters for the current localization, then two slang
	/// filters. The first failure decides the code, and any positive match count counts as slang.
	/// </summary>
	public ErrorCode IsValidName(string name)
	{
		if (NameChecker.IsInvalidLength (name))
		{
			DBG.Log("name has Over Length character. Input Name : " + name);
			return ErrorCode.PlayerNameLength;
		}
		
		if (NameChecker.HasSpecialChar (name, (int)Translation.s_Instance.m_LocalizationType))
		{
			DBG.Log("name has special character. Input Name : " + name);
			return ErrorCode.PlayerNameInvalid;
		}

		if (EpicTales.s_Instance.slang.match(name) > 0) {
			DBG.Log ("name has Slang character. Input Name : " + name);
			return ErrorCode.PlayerNameSlang;
		}
		if (EpicTales.s_Instance.slangName.match(name) > 0) {
			DBG.Log ("name has Slang character. Input Name : " + name);
			return ErrorCode.PlayerNameSlang;
		}

		
		return ErrorCode.Ok;
	}

	/// <summary>
	/// On success, stores the server name as Base64 of its UTF-8 bytes and then requests the user
	/// info, so the next launch finds the server by name even if its list position changes. On
	/// failure, shows a connect warning.
	/// </summary>
	public void CheckConnect(bool ConnectState)
	{
		if(ConnectState)
		{
			string serverName = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(m_ProtoServerList[mi_NowServerIndex].ServerName));
			PlayerPrefs.SetString(cServerName, serverName);
			NetworkMgr.Instance.GetServerUserInfo();
		}
		else
		{			
			EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
			EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ServerSelectConnectFail, string.Empty);
		}
	}

	
	/// <summary>
	/// Returns the first entry with an exact name match, else the first whose DefaultAddr is "1",
	/// else 0. For example, with names A, B and C and only C flagged, "B" gives 1 and "X" gives 2.
	/// </summary>
	public int GetDefaultServerListIndex(string servername)
	{
		for(int i = 0 ; i < m_ProtoServerList.Count ; i ++)
		{
			if(m_ProtoServerList[i].ServerName == servername) return i;
		}
		
		for (int i = 0; i < m_ProtoServerList.Count; i ++) 
		{
			if(m_ProtoServerList[i].DefaultAddr == "1") return i;
		}
		return 0;

	}

	public void DeleteUser()
	{}
}
