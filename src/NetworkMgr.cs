using UnityEngine;
using SimpleJson;
using System.Collections;
using System;
using System.Collections.Generic;
using Locus.NetMessage;
using Lidgren.Network;

public class NetworkMgr : MonoBehaviour, INetListener
{    
    ClientPeer client;
    public bool IsServerTestMode = false;
    static bool isConnected = false;

    public delegate void RefreshEvent();
    public RefreshEvent refreshAction;

    public static string buildVer = "1.2.6";
    public static eBuildType buildType = eBuildType.Live;
	private static eMarketType androidMarketType = eMarketType.PlayStore;
	public static string minorVer = "p025";

    private const string c_IOSPaymentValidationPassWord = "PAYMENT_VALIDATION_PASSWORD";
    
    public static NetworkMgr Instance { get; private set; }

    public static NetConnection GameServer { get; private set; }

    public string userId { get; set; }
    public int userInfoState { get; set; }

    public static bool isReviewVer = false;

	private string myIp = string.Empty;
    public string lastMethodName = string.Empty;

	private System.DateTime lastGetIPTime = new DateTime ();
    
    long TutoSkip = 0;

    List<IAPService.PurchaseRequest> purchases;

    void Start()
    {
        Application.targetFrameRate = 30;

        if (Application.isEditor == true)
        {
                Application.runInBackground = true;
        }

        if (Instance != null)
            throw new System.ArgumentException("Instane has been already set");

        Instance = this;
        GameServer = null;

        Serializers.ApplyCommonSerializers();

        NetMethod.CollectMethodInfo(this.GetType());        

        // FriendSDK
        gameObject.AddComponent<FriendMgr>();
        gameObject.AddComponent<PostMgr>();
        gameObject.AddComponent<BoardMgr>();
        gameObject.AddComponent<ArenaMgr>();
        gameObject.AddComponent<GuildMgr>();
        BoardMgr.s_Instance.areaCode = 102;

        if(SceneDefine.IsScene("TestFriendSystemScene") == true)
            gameObject.AddComponent<FriendGUI>();
        else if (SceneDefine.IsScene("TestPostSystemScene") == true)
            gameObject.AddComponent<PostGUI>();
        else if (SceneDefine.IsScene("TestBoardSystemScene") == true)
            gameObject.AddComponent<BoardGUI>();
        else if (SceneDefine.IsScene("TestArenaSystemScene") == true)
            gameObject.AddComponent<ArenaGUI>();
        else if (SceneDefine.IsScene("TestGuildSystemScene") == true)
            gameObject.AddComponent<GuildGUI>();

        client = gameObject.AddComponent<ClientPeer>();

        NetPeerConfiguration config = new NetPeerConfiguration("MyApp");
        config.MaximumHandshakeAttempts = 5;
        config.ResendHandshakeInterval = 5.0f;
        config.ConnectionTimeout = 24.0f * 3600.0f;
        config.PingInterval = 50f;

        config.UseSendPing = true;

        client.StartPeer(config);

        client.BackgroundDisconnectTimeout = 3000000;
        client.UseBackgroundPingDisable = true;

        isConnected = true;

        //////////IAP///////////
        IAPInit();
    }

    public bool CheckIPEnvChange()
    {
        return client.CheckIPEnvChange();
    }

    public static bool IsConnected()
    {
        return isConnected;
    }

    public void ConnectToGameServer(string ip, int port)
    {
        StartCoroutine(coConnectToGameServer(ip, port));
    }

    public void ReConnectToGameServer(string ip, int port)
    {
        StartCoroutine(coReConnectToGameServer(ip, port));
    }

    public void SetRetryConnectGlue()
    {
        client.SetRetryConnectGlue(3);
    }

    public void GetServerUserInfo()
    {
        LogoSceneManager.s_Instance.SettingLoading(0.0f, string.Empty);

        // send userInfo (OPR)
        StartCoroutine(GetUserInfoOPR(SystemInfo.deviceUniqueIdentifier));
    }
    
    void SetNetConnectionForSDKs(NetConnection netConnection)
    {
        FriendMgr.SetNetConnection(netConnection);
        PostMgr.SetNetConnection(netConnection);
        ArenaMgr.SetNetConnection(netConnection);
        GuildMgr.SetNetConnection(netConnection);
    }

    IEnumerator coConnectToGameServer(string ip, int port)
    {
        EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);

        DBG.Log(ip + " : " + port);

        if (GameServer != null && GameServer.IsConnected() == true)
        {
            GameServer.Disconnect();
            while (GameServer.Status != NetConnectionStatus.Disconnected)
            {
                yield return null;
            }
        }
        // async
        string devToken = SystemInfo.deviceUniqueIdentifier;
        if (Application.isEditor == false)
        {
            devToken = LanberexService.CurrentPlayerUniqueId;
        }

        GameServer = client.ConnectToServer(this, devToken, ip, port, "hi there");

        SetNetConnectionForSDKs(GameServer);
        
        float f_ConnectTime = 0.0f;
        bool isFail = false;
        while (GameServer.IsConnected() == false)
        {
            f_ConnectTime += Time.deltaTime;

            if(f_ConnectTime > 20.0f)
            {
                isFail = true;
                GameServer.Disconnect();
                while (GameServer.Status != NetConnectionStatus.Disconnected)
                {
                    yield return null;
                }
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
				LogoSceneManager.s_Instance.GetNowProcessObj ().GetComponent<ServerSelectManager> ().CheckConnect (false);
                yield break;
            }
            yield return null;
        }
        if(isFail == false)
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);

            LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().CheckConnect(true);
        }
    }

    IEnumerator coReConnectToGameServer(string ip, int port)
    {
        DBG.Log(ip + " : " + port);

        if (GameServer != null && GameServer.IsConnected() == true)
        {
            GameServer.Disconnect();
            while (GameServer.Status != NetConnectionStatus.Disconnected)
            {
                yield return null;
            }
        }
        // async
        string devToken = SystemInfo.deviceUniqueIdentifier;
        if (Application.isEditor == false)
        {
            devToken = LanberexService.CurrentPlayerUniqueId;
        }
        GameServer = client.ConnectToServer(this, devToken, ip, port, "hi there");

        SetNetConnectionForSDKs(GameServer);

        float f_ConnectTime = 0.0f;
        bool isFail = false;

        EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
        while (GameServer.IsConnected() == false)
        {
            f_ConnectTime += Time.deltaTime;

            if (f_ConnectTime > 20.0f)
            {
                isFail = true;
                GameServer.Disconnect();
                while (GameServer.Status != NetConnectionStatus.Disconnected)
                {
                    yield return null;
                }
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
                yield break;
            }
            yield return null;
        }
        if (isFail == false)
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
            StartCoroutine(GetReConnectServerUserInfo());
        }
    }

    public void OnConnected()
    {
        if (IsServerTestMode == true)
            return;

        DBG.Log("Connected to Game Server! IP : " + GameServer.RemoteEndPoint.Address.ToString() + " port : " + GameServer.RemoteEndPoint.Port);
    }

    public void OnDisconnected(string reason)
    {
        if (IsServerTestMode == true)
            return;

        DBG.Log("Disconnected from Game Server! Reason : " + reason + " IP : " + GameServer.RemoteEndPoint.Address.ToString() + " port : " + GameServer.RemoteEndPoint.Port);

        if (reason == "0")
            return;
        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);

        if (reason == "550")
        {
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.DisconnectedBySameID, "(CODE : " + reason + ")");
        }
        else if (reason == "511")
        {
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, "(CODE : " + reason + ")");
        }
        else
        {
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Disconnected, "(CODE : " + reason + ")");
        }        
    }

    public IEnumerator CoGetIP()
    {
		JsonObject versionJsonObj = null;
		if (lastGetIPTime > DateTime.Now )
			yield break;

        using (WWW www = new WWW("https://api.ipify.org?format=json&t="+UnityEngine.Random.value ))
        {
            yield return www;
            if (www.error != null)
            {
                DBG.LogWarning("IP Faild : " + www.error.ToString());
                yield break;
            }

            try
            {
                string jsonText = www.text;

                versionJsonObj = SimpleJson.SimpleJson.DeserializeObject(jsonText) as JsonObject;
            }
            catch
            {
                DBG.LogWarning("IP Json Decrypt Faild");
                yield break;
            }
        }

        
		if(versionJsonObj.ContainsKey("ip") )
		{
			myIp = versionJsonObj["ip"].ToString();
            DBG.Log("My IP is : " + myIp);
            lastGetIPTime = DateTime.Now.AddMinutes(10);
		}
    }

    //chat
    [LidRPC]
    public void OnSystemMessage(string strMsg)
    {
        DBG.Log(strMsg);
    }

    [LidRPC]
    public void OnChatMsg(long senderId, string strMsg)
    {
        if (string.IsNullOrEmpty(strMsg) == true)
            return;

        DBG.Log(senderId + " : " + strMsg);
    }

    [LidRPC]
    public void OnRoomMessage(string sender, string strMsg)
    {
        DBG.Log(sender + " : " + strMsg);
    }
    
    [LidRPC]
    public void OnKick(int type)
    {
        DBG.Log("I'm Kicked! type" + " : " + type);
        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
        EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Kicked);
    }

    [LidRPC]
    public void OnBlock(DateTime blockEndTime, DateTime serverTime)
    {
        DBG.Log("I'm Blocked! blockEndTime" + " : " + blockEndTime);

        TimeSpan ts = blockEndTime - serverTime;
        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
        string remainTimeStr = EpicTales.s_Instance.RemainTimeToString7( (int)ts.TotalSeconds);
        EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Blocked, remainTimeStr);
    }

    public IEnumerator DeleteUser()
    {
        // Kakao Unlink
        if (isKakao())
        {
            yield return StartCoroutine(LanberexService.Kakao_Unlink());

            if (string.IsNullOrEmpty(LanberexService.CurrentPlayerUniqueId) == false)
            {
                DBG.Log("Fail to delete user for kakao");
                yield break;
            }
        }

        Response<long> response = GameServer.SendOPREncrypted<long>("deleteAllInfo");

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded == true)
        {
            DBG.LogWarning(string.Format("User DELETED : {0}", response.Result));
            userInfoState = 2;
            LanberexService.SignOut();
            PlayerPrefsMgr.DeleteAll(true);
            RootSingleTone.s_Instance.Restart();
        }
        else
        {
            ProcessError(response);
            yield break;
        }
    }

    public void ProcessError(ResponseBase response)
    {
        if (response.ReturnCode < 0)
        {
            OPRErrorCode errorCode = (OPRErrorCode)response.ReturnCode;
            DBG.Log("OPRError Returned : " + errorCode);

            switch (errorCode)
            {
                default:
                    break;
                case OPRErrorCode.Disconnected:
                    DBG.Log("ProcessError : Disconnected");
                    break;
                case OPRErrorCode.TimeOut:
                    DBG.Log("ProcessError : TimeOut");
                    break;
                case OPRErrorCode.ServerError:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail);
                    DBG.Log("ProcessError : ServerError");
                    break;
                case OPRErrorCode.NotDone:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail);
                    DBG.Log("ProcessError : NotDone");
                    break;
            }
        }
        else
        {
            ErrorCode errorCode = (ErrorCode)response.ReturnCode;
            DBG.Log("Error Returned(" + response.GetType().ToString() + ") : " + errorCode);

            switch (errorCode)
            {
                default:
                    break;
                case ErrorCode.NotAuthorized:
                    break;
                case ErrorCode.IdisEmpty:
                    DBG.Log("please Click send UserName btn");
                    break;
                case ErrorCode.NeedRestart:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart);
                    break;
                case ErrorCode.InitRestart:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit);
                    break;
                case ErrorCode.Kicked:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Kicked);
                    break;
                case ErrorCode.KickedAll:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll);
                    break;
                case ErrorCode.CantCreate:
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.CantCreate);
                    break;
            }
        }
    }

    public IEnumerator SetPreset(string userName, int presetNumber)
    {
        // send userInfo (OPR)
        DBG.Log("setPresetUserInfo");

        string tempPlayerName = userName;
        int userState = 0; //Reg or GetInfo

        if (userInfoState == 1)
        {
            DBG.Log("registered User, You can't add your info");
            yield return null;
        }
        else
        {
#if UNITY_EDITOR
            UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#else
            UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#endif
            SetUserInfoParam(userInfo);

            Response<UserInfo, string, float, byte, byte> response = GameServer.SendOPREncrypted<UserInfo, string, float, byte, byte>("createPresetLordInfoOPR", userInfo, tempPlayerName, presetNumber);
            yield return response.WaitUntilDoneWithLoadingBar();

            EpicTales.s_Instance.m_UserInfo = userInfo;
            if (response.IsSucceeded == true)
            {
                userInfo = response.Result1;
                BoardMgr.s_Instance.sig = response.Result2;
                EpicTales.s_Instance.m_fDailyInitTime = response.Result3 + TimeManager.realtimeSinceStartup;
                EpicTales.s_Instance.m_IntervalWeek = response.Result4;
                EpicTales.s_Instance.m_UserInfo.Push = response.Result5;

                if (response.Result5 == (byte)1)
                {
                    if(Translation.s_Instance != null)
                    {
                        string globalTopic = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, buildType);
                        GCMManager.sInstance.GCMRegistGlobalTopic(globalTopic);

                        string serverTopic = string.Format("{0}_{1}", globalTopic, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
                        GCMManager.sInstance.GCMRegistServerTopic(serverTopic);
                    }
                }
                else
                {
                    if(Translation.s_Instance != null)
                        GCMManager.sInstance.GCMUnRegist();
                }

                userId = userInfo.Id.ToString();
                userInfoState = 1;
            }
            else
            {
                ProcessError(response);
                yield break;
            }
        }
    }

    public string getUniqueId()
    {
		return SystemInfo.deviceUniqueIdentifier;
    }

    public void SetUserInfoParam(UserInfo userInfo)
    {
#if UNITY_EDITOR
        userInfo.IPAddress = "203.0.113.10";
#else
        userInfo.IPAddress = myIp;
#endif

        userInfo.UniqueDev = getUniqueId();
        userInfo.MarketId = (byte)GetMarketType();
        userInfo.Dev = GCMManager.token;

        userInfo.UserName = LanberexService.CurrentPlayerUniqueId;
        userInfo.TpName = LanberexService.CurrentPlayerName;
        userInfo.UserType = (byte)LanberexService.CurrentAuthType;
        userInfo.TpId = LanberexService.CurrentThirdPartyId;
    }

    public IEnumerator GetUserInfoOPR(string userName)
    {
        // send userInfo (OPR)
        DBG.Log(SystemInfo.deviceUniqueIdentifier);

        if (!isReviewVer)
		{
			while (true)
			{
                if (EpicTales.s_Instance != null)
                    EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);

				for( int idx = 0;idx < 3; idx ++ )
				{
					yield return this.StartCoroutine(CoGetIP());
					if( !string.IsNullOrEmpty(myIp) == true)
						break;
					yield return new WaitForSeconds(2) ;
				}
                if (EpicTales.s_Instance != null)
                    EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
				
				if(string.IsNullOrEmpty(myIp) == true )
				{
					DBG.Log("[GetUserInfoOPR] myIp is NULL or Empty. userName:"+userName );
					break;
				}
				break;
			}
		}

#if UNITY_EDITOR
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#else
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#endif
        SetUserInfoParam(userInfo);


#region Connect Kakao (KakaoErrorCode_E)
        // Try Get Lord Info For Kakao PlayStore
		if( isKakao() == true )
		{
			string accessToken = KakaoService.instance.GetAccessToken(); // 카카오 토큰가져오기
			if( string.IsNullOrEmpty(accessToken) == true )
				DBG.Log( "Access token invalid");

			Response<KakaoErrorCode, long> kakaoResponse = GameServer.SendOPREncrypted<KakaoErrorCode, long>("kakaoAuthOPR", accessToken, false, TutoSkip);
            yield return kakaoResponse.WaitUntilDoneWithLoadingBar();

            if (kakaoResponse.IsSucceeded == true)
            {
                DBG.Log("[kakaoAuthOPR] response : " + kakaoResponse.Result1.ToString() );
                DBG.Log( "[kakaoAuthOPR] id : " + kakaoResponse.Result2 );
            }
            else
            {
                DBG.Log( "[kakaoAuthOPR] Fail. errorCode : " + kakaoResponse.ReturnCode );
                ProcessError(kakaoResponse);
                yield break;
            }
		}
#endregion

        Response<LordInfo, string, float, byte, byte> response = GameServer.SendOPREncrypted<LordInfo, string, float, byte, byte>("sendLordInfoOPR", userInfo, false, TutoSkip);
        yield return response.WaitUntilDoneWithLoadingBar();

        EpicTales.s_Instance.m_UserInfo = userInfo;

        if ( ( response.IsSucceeded == true ) && ( response.Result1.Id != 0 ))
        {
            //set lord info
            EpicTales.s_Instance.SetLordInfo(response.Result1);

            BoardMgr.s_Instance.sig = response.Result2;
			EpicTales.s_Instance.m_fDailyInitTime = response.Result3 + TimeManager.realtimeSinceStartup;
            EpicTales.s_Instance.m_IntervalWeek = response.Result4;
            EpicTales.s_Instance.m_UserInfo.Push = response.Result5;

            if (response.Result5 == (byte)1)
            {
                if (Translation.s_Instance != null)
                {
                    string globalTopic = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, buildType);
                    GCMManager.sInstance.GCMRegistGlobalTopic(globalTopic);

                    string serverTopic = string.Format("{0}_{1}", globalTopic, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
                    GCMManager.sInstance.GCMRegistServerTopic(serverTopic);
                }
            }
            else
            {
                if (Translation.s_Instance != null)
                    GCMManager.sInstance.GCMUnRegist();
            }

			StartCoroutine(TestDevMsg());

			EpicTales.s_Instance.SetRetention("Login");
            if (LogoSceneManager.s_Instance != null)
			    LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().NextStep();
        }
        else if (response.ReturnCode == 101 || response.ReturnCode == 105 || ((response.IsSucceeded == true)&&(response.Result1.Id == 0)))
        {
			if( response.ReturnCode == 105 )
			{
				EpicTales.s_Instance.SetFirstTimeExperience("FirstLogin");
			}
			// id == 0 이면, 101 에러 코드.
			else if ((response.IsSucceeded == true) && (response.Result1.Id == 0))
			{
				EpicTales.s_Instance.SetFirstTimeExperience("FirstLogin");

				string theUserName = response.Result1.PlayerName;

				if (string.IsNullOrEmpty(theUserName))
				{
					DBG.LogError("[Login Invalid]UserName is EMPTY!!");
					RootSingleTone.s_Instance.Restart();
					yield break;
				}

				PlayerPrefs.SetString("MyLogin", theUserName);
				LanberexService.ChangeCurrentPlayerUniqueId(theUserName);
			}
            if (LogoSceneManager.s_Instance != null)
            {
                LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().ShowNewUserCreatePopup();
            }
        }
        else
        {
            ProcessError(response);
            yield break;
        }
    }

    public IEnumerator InsertUserInfoOPR(string userName)
    {
        DBG.Log("OPRver_InsertUserInfo");
        string tempPlayerName = userName;

#if UNITY_EDITOR
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#else
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#endif
        SetUserInfoParam(userInfo);

        Response<LordInfo, string, float, byte, byte> response = GameServer.SendOPREncrypted<LordInfo, string, float, byte, byte>("createLordInfoOPR", userInfo, tempPlayerName, TutoSkip);
        yield return response.WaitUntilDoneWithLoadingBar();

        EpicTales.s_Instance.m_UserInfo = userInfo;
        if (response.IsSucceeded == true)
        {
            PlayerPrefsMgr.DeleteAll();
            EpicTales.s_Instance.SetLordInfo(response.Result1);
            BoardMgr.s_Instance.sig = response.Result2;
            EpicTales.s_Instance.m_fDailyInitTime = response.Result3 + TimeManager.realtimeSinceStartup;
            EpicTales.s_Instance.m_IntervalWeek = response.Result4;
            EpicTales.s_Instance.m_UserInfo.Push = response.Result5;

            if (response.Result5 == (byte)1)
            {
                if(Translation.s_Instance != null)
                {
                    string globalTopic = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, buildType);
                    GCMManager.sInstance.GCMRegistGlobalTopic(globalTopic);

                    string serverTopic = string.Format("{0}_{1}", globalTopic, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
                    GCMManager.sInstance.GCMRegistServerTopic(serverTopic);
                }
            }
            else
            {
                if(Translation.s_Instance != null)
                    GCMManager.sInstance.GCMUnRegist();
            }

			EpicTales.s_Instance.SetRetention("Login");
			EpicTales.s_Instance.SetFirstTimeExperience("N03_Create");
            RootSingleTone.s_Instance.bFirstStory = true;

            LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().mg_CreateUserPopup.SetActive(false);
			LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().NextStep();
        }
        else if (response.ReturnCode == 23)
        {
            DBG.Log("AlreadyExistName");
            LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().ShowErrorMsg(Translation.GetStr(6072));
        }
        else if (response.ReturnCode == 102)
        {
            DBG.Log("DB Error");
            LogoSceneManager.s_Instance.GetNowProcessObj().GetComponent<ServerSelectManager>().ShowErrorMsg("DB 에러입니다.");
        }
        else
        {
            ProcessError(response);
            yield break;
        }            
    }

    public IEnumerator GetHeroInfoOPR()
    {
        DBG.Log("GetHeroInfo");

        Response<List<HeroInfo>> response = GameServer.SendOPREncrypted<List<HeroInfo>>("sendHeroInfoOPR");
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded == true)
        {
            for (int i = 0; i < response.Result.Count; i++)
            {
                EpicTales.s_Instance.SetHerosInfo(response.Result[i]);
            }
        }
        else
        {
            ProcessError(response);
            yield break;
        }
    }

    public IEnumerator GetReConnectServerUserInfo()
    {
        DBG.Log("Re GetUserInfo");
#if UNITY_EDITOR
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#else
        UserInfo userInfo = new UserInfo(0, SystemInfo.deviceUniqueIdentifier, "kr", "poo123", (byte)3, SystemInfo.deviceUniqueIdentifier);
#endif

        SetUserInfoParam(userInfo);

        Response<LordInfo, string, float, byte, byte> responseLordInfo = GameServer.SendOPREncrypted<LordInfo, string, float, byte, byte> ("sendLordInfoOPR", userInfo, true);
        yield return responseLordInfo.WaitUntilDoneWithLoadingBar();

        EpicTales.s_Instance.m_UserInfo = userInfo;

        if (responseLordInfo.IsSucceeded == true)
        {
            //set lord info
            EpicTales.s_Instance.SetLordInfo(responseLordInfo.Result1);

            BoardMgr.s_Instance.sig = responseLordInfo.Result2;
            EpicTales.s_Instance.m_fDailyInitTime = responseLordInfo.Result3 + TimeManager.realtimeSinceStartup;
            EpicTales.s_Instance.m_IntervalWeek = responseLordInfo.Result4;
            EpicTales.s_Instance.m_UserInfo.Push = responseLordInfo.Result5;

            if (responseLordInfo.Result5 == (byte)1)
            {
                if(Translation.s_Instance != null)
                {
                    string globalTopic = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, buildType);
                    GCMManager.sInstance.GCMRegistGlobalTopic(globalTopic);

                    string serverTopic = string.Format("{0}_{1}", globalTopic, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
                    GCMManager.sInstance.GCMRegistServerTopic(serverTopic);
                }
            }
            else
            {
                if(Translation.s_Instance != null)
                    GCMManager.sInstance.GCMUnRegist();
            }
        }
        else
        {
            if (responseLordInfo.ReturnCode == 101)
            {
                DBG.LogError("Unregistered User Please Add userInfo");
                yield break;
            }

            ProcessError(responseLordInfo);
            yield break;
        }

        DBG.Log("Re GetHeroInfo");

		Response<List<HeroInfo>> responseHeroInfo = GameServer.SendOPREncrypted<List<HeroInfo>>("sendHeroInfoOPR");
        yield return responseHeroInfo.WaitUntilDoneWithLoadingBar();

        if (responseHeroInfo.IsSucceeded == true)
        {
            for (int i = 0; i < responseHeroInfo.Result.Count; i++)
            {
                EpicTales.s_Instance.SetHerosInfo(responseHeroInfo.Result[i]);
            }
        }
        else
        {
            ProcessError(responseHeroInfo);
            yield break;
        }

        if (refreshAction != null)
        {
            refreshAction();
            refreshAction = null;
        }
    }

    public IEnumerator coServerDataLoading()
    {
        LogoSceneManager.s_Instance.SettingLoading(0.1f, string.Empty);

        Response<List<HeroInfo>> responseHeroInfo = GameServer.SendOPREncrypted<List<HeroInfo>>("sendHeroInfoOPR");
        yield return responseHeroInfo.WaitUntilDoneWithLoadingBar();

        if (responseHeroInfo.IsSucceeded == true)
        {
            for (int i = 0; i < responseHeroInfo.Result.Count; i++)
            {
                EpicTales.s_Instance.SetHerosInfo(responseHeroInfo.Result[i]);
            }
        }
        else
        {
            ProcessError(responseHeroInfo);
            yield break;
        }

        LogoSceneManager.s_Instance.NextProcess();
    }

    public IEnumerator SwitchAccount(Action<sbyte> resultCallback)
    {
        if (resultCallback == null)
        {
            DBG.LogError("SwitchAccount must need result callback.");
            yield break;
        }

        string newUserName = LanberexService.CurrentPlayerUniqueId;
        string newTpName = LanberexService.CurrentPlayerName;
        byte newUserType = (byte)LanberexService.CurrentAuthType;
        Response<bool> response = GameServer.SendOPREncrypted<bool>("switchAccountOPR", newUserName, newTpName, newUserType);
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded == true)
        {
            DBG.Log("SwitchAccount Success. newUserName:" + newUserName);
        }
        else
        {
            DBG.LogError("SwitchAccount Fail. error:" + (ErrorCode)response.ReturnCode + " theUserName:" + newUserName);
        }

        resultCallback((sbyte)response.ReturnCode);
    }

    public IEnumerator UpdatePush(byte val, Action<bool> delegateAction)
    {
        Response<bool> response = GameServer.SendOPREncrypted<bool>("updatePushOPR", val);
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded == true)
        {
            if(delegateAction != null)
            {
                delegateAction(response.Result);
            }

            DBG.Log("UpdatePush Success. result:" + response.Result);
        }
        else
        {
            DBG.LogError("UpdatePush Fail. error:" + (ErrorCode)response.ReturnCode + " push:" + val);
        }
    }

    #region purchaseService

    /// <summary>
    /// IAPInit must be called once before using IAP.
    /// </summary>
    public void IAPInit()
    {
        if(IAPService.GetSKUCount() == 0)
        {
            for(byte idx = 0; idx < 7; idx++)
            {
                IAPService.AddProduct(ConvertIdxToProductId(idx));
            }

            for(byte idx = 0; idx < 6; idx++)
            {
                IAPService.AddProduct(ConvertIdxToSpecialProductId(idx));
            }

			for (byte idx = 0; idx < 10; idx++)
			{
				IAPService.AddProduct(ConvertIdxToPackageProductId(idx));
			}
        }

        StartCoroutine(CoIAPRefresh(false));
    }

    public IEnumerator CoIAPRefresh(bool bConsume)
    {
        DBG.Log("Start IAP Refresh");
        if (IAPService.GetSKUCount() == 0)
        {
            for (byte idx = 0; idx < 7; idx++)
            {
                IAPService.AddProduct(ConvertIdxToProductId(idx));
            }

            for (byte idx = 0; idx < 6; idx++)
            {
                IAPService.AddProduct(ConvertIdxToSpecialProductId(idx));
            }

			for (byte idx = 0; idx < 10; idx++)
			{
				IAPService.AddProduct(ConvertIdxToPackageProductId(idx));
			}
		}

        IAPService.RefreshRequest refreshReq = new IAPService.RefreshRequest();
        yield return refreshReq.Refresh();

        if (refreshReq.isSucceeded == false)
        {
            DBG.Log("Refresh Fail!" + refreshReq.error);
            purchases = null;
        }
        else
        {
            purchases = refreshReq.purchases;
        }

        //////////////saveNotConsumed
        if (bConsume == true)
        {
            yield return StartCoroutine(CoConsumeOldPurchaseList());
        }
    }

    public bool IsPackage(string sku)
    {
        switch (sku)
        {
            default:
                return false;
            case "start_package28800":
            case "GD201512040195879":
            case "0910047652":
            case "level_package33000":
            case "GD201512040180490":
            case "0910047654":
            case "growup_package9800":
            case "GD201512040160736":
            case "0910047655":
            case "seed_package8800":
            case "GD201512040083130":
            case "0910049939":
            case "1th_growth_package33000":
            case "GD201512032131093":
            case "0910051049":
            case "2th_growth_package55000":
            case "GD201512032173114":
            case "0910051050":
            case "package5500":
            case "GD201512040110675":
            case "0910047649":
            case "package5500_2":
            case "GD201512040024818":
            case "0910049899":
            case "package11000":
            case "GD201512040138157":
            case "0910047650":
            case "package11000_2":
            case "GD201512040023731":
            case "0910049900":
            case "package33000":
            case "GD201512040143834":
            case "0910047651":
            case "package33000_2":
            case "GD201512040015372":
            case "0910049901":
            case "package55000":
            case "GD201512040166920":
            case "0910047657":
            case "package55000_2":
            case "GD201512040029867":
            case "0910049902":
            case "package110000":
            case "GD201512040189788":
            case "0910047659":
            case "package110000_2":
            case "GD201512040096254":
            case "0910049903":
                return true;
        }
    }

    public IEnumerator CoConsumeOldPurchaseList()
    {
        if (purchases == null)
            yield break;

        foreach (IAPService.PurchaseRequest purchase in purchases)
        {
            IAPService.PurchaseRequest purchaseReq = new IAPService.PurchaseRequest(purchase.SKU, purchase.original);
            purchaseReq.original = purchase.original;
            purchaseReq.signature = purchase.signature;

            bool bPackage = IsPackage(purchase.SKU);

            if (bPackage == true)
            {
                yield return StartCoroutine(CoIAPApplyPurchase(purchaseReq, true,
                    (returnCode, retObj, retPackageShopObj, retTrophyObj) =>
                    {
                        if (EpicTales.s_Instance != null)
                            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);

                        if (returnCode == (sbyte)ErrorCode.Ok)
                        {
                            DBG.Log("SKU : " + purchaseReq.SKU);
                            DBG.Log("Gem : " + retObj);
                            if (retObj != null)
                            {
                                int retGem = (int)retObj;
                                EpicTales.s_Instance.m_iGem = retGem;
                            }

                            if (retPackageShopObj != null)
                            {
                                SvrPackageShop retPackageShop = (SvrPackageShop)retPackageShopObj;
                                EpicTales.s_Instance.SetPackageShop(retPackageShop);
                            }

                            if (retTrophyObj != null)
                            {
                                int retTrophyCount = (int)retTrophyObj;
                                EpicTales.s_Instance.AddCoin(eItemKind.Coin1, retTrophyCount);
                            }

                            EpicTales.s_Instance.SetFirstTimeExperience("N_BuyPackage");
                            string retentionName = string.Format("Buy_Package_{0}", purchaseReq.SKU);
                            EpicTales.s_Instance.SetRetention(retentionName);
                        }
                        else if (returnCode == (sbyte)ErrorCode.PurchaseFail)
                        {
                            DBG.Log(((ErrorCode)returnCode).ToString());
                        }
                        else if (returnCode == (sbyte)ErrorCode.PurchaseCancel)
                        {
                            DBG.Log(((ErrorCode)returnCode).ToString());
                        }
                        else if (returnCode == (sbyte)ErrorCode.PurchaseServerMismatch)
                        {
                            string serverCode = (string)retObj;
                            string serverName = string.Empty;
                            for (int i = 0; i < RootSingleTone.s_Instance.ServerList.Count; i++)
                            {
                                if (serverCode == RootSingleTone.s_Instance.ServerList[i].AreaCode)
                                    serverName = RootSingleTone.s_Instance.ServerList[i].ServerName;
                            }
                            DBG.Log("The Product " + purchaseReq.SKU + " is already purchased from other server. serverName : " + serverName + " (" + serverCode + ")");
                        }
                        else
                        {
                            DBG.Log(((IAPErrorCode)returnCode).ToString());
                        }
                    }
                    ));
            }
            else
            {
                yield return StartCoroutine(CoIAPApplyPurchase(purchaseReq, false,
                    (returnCode, retObj, retGemBagObj, retTrophyObj) =>
                    {
                        if (returnCode == (sbyte)ErrorCode.Ok)
                        {
                            DBG.Log("Purchase is Consumed in Refresh. product : " + purchaseReq.SKU + " Gem : " + retObj);
                            if (retObj != null)
                            {
                                int retGem = (int)retObj;
                                EpicTales.s_Instance.m_iGem = retGem;
                            }

						    if (retGemBagObj != null)
						    {
                                int retGemBagCount = (int)retGemBagObj;
                                EpicTales.s_Instance.m_iGemBagCount = retGemBagCount;
						    }

						    if (retTrophyObj != null)
						    {
                                int retTrophyCount = (int)retTrophyObj;
							    EpicTales.s_Instance.AddCoin(eItemKind.Coin1, retTrophyCount);
						    }
                        }
                        else
                        {
                            DBG.Log("Purchase is Failed in Refresh because Error : " + (ErrorCode)returnCode);
                        }
                    }
                    ));
            }
        }
    }

    public string ConvertIdxToProductId(byte idx)
    {
        switch (GetMarketType())
        {
            default:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "gembag5500";
                    case (byte)1:
                        return "gem3300";
                    case (byte)2:
                        return "gem5500";
                    case (byte)3:
                        return "gem11000";
                    case (byte)4:
                        return "gem33000";
                    case (byte)5:
                        return "gem55000";
                    case (byte)6:
                        return "gem110000";
                }
            case eMarketType.CultureLand:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "GD201512031945889";
                    case (byte)1:
                        return "GD201512030533475";
                    case (byte)2:
                        return "GD201512031952940";
                    case (byte)3:
                        return "GD201512031994319";
                    case (byte)4:
                        return "GD201512031994051";
                    case (byte)5:
                        return "GD201512031970893";
                    case (byte)6:
                        return "GD201512031992595";
                }
            case eMarketType.OneStore:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "0910043484";
                    case (byte)1:
                        return "0910043485";
                    case (byte)2:
                        return "0910043487";
                    case (byte)3:
                        return "0910043488";
                    case (byte)4:
                        return "0910043489";
                    case (byte)5:
                        return "0910043490";
                    case (byte)6:
                        return "0910043491";
                }
        }
    }

    public string ConvertIdxToSpecialProductId(byte idx)
    {
        switch (GetMarketType())
        {
            default:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "start_package28800";
                    case (byte)1:
                        return "level_package33000";
                    case (byte)2:
                        return "growup_package9800";
                    case (byte)3:
                        return "seed_package8800";
                    case (byte)4:
                        return "1th_growth_package33000";
                    case (byte)5:
                        return "2th_growth_package55000";
                }
            case eMarketType.CultureLand:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "GD201512040195879";
                    case (byte)1:
                        return "GD201512040180490";
                    case (byte)2:
                        return "GD201512040160736";
                    case (byte)3:
                        return "GD201512040083130";
                    case (byte)4:
                        return "GD201512032131093";
                    case (byte)5:
                        return "GD201512032173114";
                }
            case eMarketType.OneStore:
                switch (idx)
                {
                    default:
                        return string.Empty;
                    case (byte)0:
                        return "0910047652";
                    case (byte)1:
                        return "0910047654";
                    case (byte)2:
                        return "0910047655";
                    case (byte)3:
                        return "0910049939";
                    case (byte)4:
                        return "0910051049";
                    case (byte)5:
                        return "0910051050";
                }
        }
    }

	public string ConvertIdxToPackageProductId(byte idx)
	{
		switch( GetMarketType() )
		{
		default:
			switch (idx)
			{
            default:
                return string.Empty;
            case (byte)0:
                return "package5500";
            case (byte)1:
                return "package11000";
            case (byte)2:
                return "package33000";
            case (byte)3:
                return "package55000";
			case (byte)4:
                return "package110000";
			case (byte)5:
				return "package5500_2";
			case (byte)6:
				return "package11000_2";
			case (byte)7:
				return "package33000_2";
			case (byte)8:
				return "package55000_2";
			case (byte)9:
				return "package110000_2";
            }
		case eMarketType.CultureLand:
            switch (idx)
            {
            default:
                return string.Empty;
            case (byte)0:
                return "GD201512040110675";
            case (byte)1:
                return "GD201512040138157";
            case (byte)2:
                return "GD201512040143834";
            case (byte)3:
                return "GD201512040166920";
			case (byte)4:
                return "GD201512040189788";
			case (byte)5:
				return "GD201512040024818";
			case (byte)6:
				return "GD201512040023731";
			case (byte)7:
				return "GD201512040015372";
			case (byte)8:
				return "GD201512040029867";
			case (byte)9:
				return "GD201512040096254";
            }
		case eMarketType.OneStore:
            switch (idx)
            {
            default:
                return string.Empty;
            case (byte)0:
                return "0910047649";
            case (byte)1:
                return "0910047650";
            case (byte)2:
                return "0910047651";
            case (byte)3:
                return "0910047657";
			case (byte)4:
                return "0910047659";
			case (byte)5:
				return "0910049899";
			case (byte)6:
				return "0910049900";
			case (byte)7:
				return "0910049901";
			case (byte)8:
				return "0910049902";
			case (byte)9:
				return "0910049903";
            }
		}
	}

    public string GetDefaultPrice(string SKU)
    {
        switch (SKU)
        {
            case "gembag5500":
            case "0910043484":
            case "GD201512031945889":
                return "5500원";

            case "gem3300":
            case "0910043485":
            case "GD201512030533475":
                return "3300원";
            case "gem5500":
            case "0910043487":
            case "GD201512031952940":
                return "5500원";
            case "gem11000":
            case "0910043488":
            case "GD201512031994319":
                return "11000원";
            case "gem33000":
            case "0910043489":
            case "GD201512031994051":
                return "33000원";
            case "gem55000":
            case "0910043490":
            case "GD201512031970893":
                return "55000원";
            case "gem110000":
            case "0910043491":
            case "GD201512031992595":
                return "110000원";

            case "start_package28800":
            case "0910047652":
            case "GD201512040195879":
                return "28800원";
            case "level_package33000":
            case "0910047654":
            case "GD201512040180490":
                return "33000원";
            case "growup_package9800":
            case "0910047655":
            case "GD201512040160736":
                return "9800원";
            case "seed_package8800":
            case "0910049939":
            case "GD201512040083130":
                return "8800원";
            case "1th_growth_package33000":
            case "0910051049":
            case "GD201512032131093":
                return "33000원";
            case "2th_growth_package55000":
            case "0910051050":
            case "GD201512032173114":
                return "55000원";

            case "package5500":
            case "0910047649":
            case "GD201512040110675":
            case "package5500_2":
            case "0910049899":
            case "GD201512040024818":
                return "5500원";
            case "package11000":
            case "0910047650":
            case "GD201512040138157":
            case "package11000_2":
            case "0910049900":
            case "GD201512040023731":
                return "11000원";
            case "package33000":
            case "0910047651":
            case "GD201512040143834":
            case "package33000_2":
            case "0910049901":
            case "GD201512040015372":
                return "33000원";
            case "package55000":
            case "0910047657":
            case "GD201512040166920":
            case "package55000_2":
            case "0910049902":
            case "GD201512040029867":
                return "55000원";
            case "package110000":
            case "0910047659":
            case "GD201512040189788":
            case "package110000_2":
            case "0910049903":
            case "GD201512040096254":
                return "110000원";

			default:
				return "알수없음";

        }
    }

    public void SetAdBrixPluginBuy(string SKU)
    {
        switch (SKU)
        {
            default:
                break;
            case "gembag5500":
            case "0910043484":
            case "GD201512031945889":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_BOX");
                break;
            case "gem3300":
            case "0910043485":
            case "GD201512030533475":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_1");
                break;
            case "gem5500":
            case "0910043487":
            case "GD201512031952940":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_2");
                break;
            case "gem11000":
            case "0910043488":
            case "GD201512031994319":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_3");
                break;
            case "gem33000":
            case "0910043489":
            case "GD201512031994051":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_4");
                break;
            case "gem55000":
            case "0910043490":
            case "GD201512031970893":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_5");
                break;
            case "gem110000":
            case "0910043491":
            case "GD201512031992595":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("GEM_6");
                break;
            case "start_package28800":
            case "0910047652":
            case "GD201512040195879":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_1");
                break;
            case "level_package33000":
            case "0910047654":
            case "GD201512040180490":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_2");
                break;
            case "growup_package9800":
            case "0910047655":
            case "GD201512040160736":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_3");
                break;
            case "seed_package8800":
            case "0910049939":
            case "GD201512040083130":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_4");
                break;
            case "1th_growth_package33000":
            case "0910051049":
            case "GD201512032131093":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_5");
                break;
            case "2th_growth_package55000":
            case "0910051050":
            case "GD201512032173114":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("SPECIAL_6");
                break;
            case "package5500":
            case "0910047649":
            case "GD201512040110675":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_1");
                break;
            case "package11000":
            case "0910047650":
            case "GD201512040138157":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_2");
                break;
			case "package33000":
            case "0910047651":
            case "GD201512040143834":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_3");
				break;
			case "package55000":
            case "0910047657":
            case "GD201512040166920":
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_4");
				break;
			case "package110000":
            case "0910047659":
            case "GD201512040189788":
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_5");
                break;
            case "package5500_2":
            case "0910049899":
            case "GD201512040024818":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_1_2");
                break;
            case "package11000_2":
            case "0910049900":
            case "GD201512040023731":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_2_2");
                break;
			case "package33000_2":
            case "0910049901":
            case "GD201512040015372":
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_3_2");
				break;
			case "package55000_2":
            case "0910049902":
            case "GD201512040029867":
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_4_2");
				break;
			case "package110000_2":
            case "0910049903":
            case "GD201512040096254":
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy("PACKAGE_5_2");
                break;
        }
    }

    public IEnumerator CoIAPPurchaseIdx(byte idx, Action<sbyte, object, object, object> resultCallback)
    {
        string SKU = ConvertIdxToProductId(idx);

        yield return StartCoroutine(CoIAPPurchase(SKU, false, resultCallback));
    }

    public IEnumerator CoIAPPurchasePackage(string SKU, Action<sbyte, object, object, object> resultCallback)
    {
        yield return StartCoroutine(CoIAPPurchase(SKU, true, resultCallback));
    }

    public IEnumerator CoIAPPurchase(string SKU, bool bPackage, Action<sbyte, object, object, object> resultCallback)
    {
        if(string.IsNullOrEmpty(SKU))
        {
            resultCallback((sbyte)ErrorCode.PurchaseFail, null, null, null);
            yield break;
        }
        
        var getpayload_req = GameServer.SendOPREncrypted<string>("getPayload", "NA");
        yield return getpayload_req.WaitUntilDoneNoLoadingBar();
        if (getpayload_req.IsSucceeded == false)
        {
            resultCallback((sbyte)getpayload_req.ReturnCode, null, null, null);
            yield break;
        }
        string payload = getpayload_req.Result;

        IAPService.PurchaseRequest purchaseReq = new IAPService.PurchaseRequest(SKU, payload);
        
        if (Application.isEditor == true)
        {
            purchaseReq.original = string.Empty;
            purchaseReq.signature = payload;
            purchaseReq.price = GetDefaultPrice(SKU);
        }
        else
        {
            yield return purchaseReq.Purchase();
            DBG.Log(purchaseReq.error);

            if (purchaseReq.isSucceeded == false)
            {
                resultCallback((sbyte)ErrorCode.PurchaseFail, null, null, null);
                yield break;
            }

            SetAdBrixPluginBuy(SKU);
        }
		
		yield return StartCoroutine(CoIAPApplyPurchase(purchaseReq, bPackage, resultCallback));
    }

    IEnumerator CoIAPConvertIOSValidation(IAPService.PurchaseRequest request)
    {
        //AES encryption
        string paymentAES = AES.Encrypt(request.original, c_IOSPaymentValidationPassWord);

        DBG.Log("==== IOS Payment Validation info (payload) =====\n" + request.devPayLoad + "\n==== IOS Payment Validation info (original) =====\n" + request.original + "\n==== IOS Payment Validation info (signature) =====\n" + request.signature + "\n==== IOS Payment Validation info (payment) =====\n" + paymentAES + "\n==== IOS Payment Validation info (userId) ===== : " + EpicTales.s_Instance.m_Id);

        WWWForm form = new WWWForm();
        form.AddField("sku", request.SKU);
        form.AddField("payload", request.devPayLoad);
        form.AddField("payment", paymentAES);
        form.AddField("userId", EpicTales.s_Instance.m_Id.ToString());

        WWW www = new WWW(RootSingleTone.PaymentValidateURL, form);

        yield return www;
        if (www.error != null)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Can not verify receipt";
            request.errorCode = IAPErrorCode.PurchaseConnectionFail;
            DBG.Log("=== IOS Payment Validation WWW Failed. reason : " + www.error );
            yield break;
        }

        /////////// parsing JSON
        string decryptedText;
        if (AES.TryDecrypt(www.text, c_IOSPaymentValidationPassWord, out decryptedText) == false)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Can not decrypt receipt";
            request.errorCode = IAPErrorCode.PurchaseValidationFail;
            DBG.Log("=== IOS Payment Validation Failed. reason : Can not decrypt receipt.");
            yield break;
        }

        object jsonObj_before_deserialize = null;
        if (SimpleJson.SimpleJson.TryDeserializeObject(decryptedText, out jsonObj_before_deserialize) == false)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Can not verify receipt";
            request.errorCode = IAPErrorCode.PurchaseValidationFail;
            DBG.Log("=== IOS Payment Validation Failed. reason : Can not deserialize json.");
            yield break;
        }

        JsonObject jsonObj = jsonObj_before_deserialize as JsonObject;

        ////    result : zero is success..
        if (jsonObj.ContainsKey("result") == false)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Can not verify receipt";
            request.errorCode = IAPErrorCode.PurchaseValidationFail;
            DBG.Log("=== IOS Payment Validation Failed. reason : json doesn't have result element!");
            yield break;
        }

        if (jsonObj["result"].ToString() != "0")
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Can not verify receipt";
            request.errorCode = IAPErrorCode.PurchaseValidationFail;
            DBG.Log("=== IOS Payment Validation Failed. reason : fail result! " + jsonObj["result"].ToString());
            yield break;
        }

        //// pass
        request.original = jsonObj["receipt"].ToString();
        request.signature = jsonObj["sig"].ToString();
        request.isDone = true;
        request.isSucceeded = true;
    }

    #endregion

    #region Market Type

    public static eMarketType GetMarketType()
    {
		eMarketType resultType = androidMarketType;

		resultType = androidMarketType;
		return resultType;
	}

	public static eMarketType GetRealMarketType()
	{
		eMarketType resultType = androidMarketType;

		return resultType;
	}

	public static bool isPlayStore()
	{
		if (GetRealMarketType() == eMarketType.PlayStore
			||
			GetRealMarketType() == eMarketType.KakaoPlayStore
		) {
			return true;
		}
		return false;
	}

	public static bool isKakao()
	{
		if (GetMarketType() == eMarketType.KakaoPlayStore)
		{
			return true;
		}
		return false;
	}

    public static eBuildType GetBuildType()
    {
        return buildType;
    }
    #endregion

    IEnumerator CoIAPApplyPurchase(IAPService.PurchaseRequest purchaseRequest, bool bPackage, Action<sbyte, object, object, object> resultCallback)
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // validation IOS
            yield return StartCoroutine(CoIAPConvertIOSValidation(purchaseRequest));
            if(purchaseRequest.isSucceeded == false)
            {
                resultCallback((sbyte)purchaseRequest.errorCode, null, null, null);
                yield break;
            }
        }

        eMarketType marketId = eMarketType.PlayStore;
        string SKU = purchaseRequest.SKU;
        string original = purchaseRequest.original;
        string signature = purchaseRequest.signature;
        string price = purchaseRequest.price;
        if (price == null)
            price = GetDefaultPrice(SKU);

        marketId = GetMarketType();

        bool bConsumeNeed = false;

        sbyte retCode = 0;
        sbyte subRetCode = 0;
		int retVal = 0;
        int retGemBagVal = 0;
        SvrPackageShop retPackageShop = new SvrPackageShop();
        int retTrophyVal = 0;
        string serverCode = string.Empty;

        ResponseBase response_base;
        if (bPackage == true)
        {
            var package_req = GameServer.SendOPREncrypted<sbyte, int, string, SvrPackageShop, int>("sendBuyPackage", SKU, original, signature, (byte)marketId, price);
            yield return package_req.WaitUntilDoneNoLoadingBar();

            response_base = package_req;

            retCode = package_req.ReturnCode;
            if (package_req.ReturnCode == (sbyte)ErrorCode.Ok)
            {
                subRetCode = package_req.Result1;
                retVal = package_req.Result2;
                retPackageShop = package_req.Result4;
                retTrophyVal = package_req.Result5;
                serverCode = package_req.Result3;
            }
        }
        else
        {
            var shopbuy_req = GameServer.SendOPREncrypted<sbyte, int, string, int, int>("sendShopBuyGem", SKU, original, signature, (byte)marketId, price);
            yield return shopbuy_req.WaitUntilDoneNoLoadingBar();
            response_base = shopbuy_req;

            retCode = shopbuy_req.ReturnCode;
            if (shopbuy_req.ReturnCode == (sbyte)ErrorCode.Ok)
            {
                subRetCode = shopbuy_req.Result1;
                retVal = shopbuy_req.Result2;
                retGemBagVal = shopbuy_req.Result4;
                retTrophyVal = shopbuy_req.Result5;
                serverCode = shopbuy_req.Result3;
            }
        }
            
        switch ((ErrorCode)retCode)
        {
            case ErrorCode.Ok:
                {
                    if(subRetCode == (sbyte)ErrorCode.PurchaseServerMismatch)
                    {
                        bConsumeNeed = false;
                        DBG.LogError("Purchase Server Mismatch. productId : " + SKU + " serverCode : " + serverCode);
                        resultCallback(subRetCode, serverCode, null, null);
                        yield break;
                    }
                    else
                    {
                        bConsumeNeed = true;
                    }
                }
                break;
            case ErrorCode.PurchasePayloadInvalid:
            case ErrorCode.PurchaseValidationFail:
                {
                    bConsumeNeed = false;
                    DBG.Log("Purchase Failed validation " + (ErrorCode)retCode);
                }
                break;
            case ErrorCode.PurchaseServerMismatch:
                {
                    bConsumeNeed = false;
                    DBG.Log("Purchase Failed because the Server is not Mine. " + (ErrorCode)retCode);
                }
                break;
            default:
                {
                    bConsumeNeed = false;
                    DBG.Log("Unknown Purchase Error : " + (ErrorCode)retCode);
                    ProcessError(response_base);
                }
                break;
        }

        if (Application.isEditor == false && bConsumeNeed == true)
        {
            yield return purchaseRequest.Consume();
            DBG.Log(purchaseRequest.error);
        }

        if (bPackage == true)
        {
            resultCallback(retCode, retVal, retPackageShop, retTrophyVal);
        }
        else
        {
            resultCallback(retCode, retVal, retGemBagVal, retTrophyVal);
        }
    }

    public void SendCultureLandUserKeyRPC(string userKey, string productId)
    {
        GameServer.SendRPCEncrypted("sendCultureLandUserKeyRPC", userKey, productId);
    }

    IEnumerator TestDevMsg()
    {
        yield break;
    }

    //SHUTDOWN
    public float m_fShutDownTime = 0f;
    bool m_bResetTime = false;
    public void StartShutDown()
    {
        StartCoroutine(CoShutDownDisplay());
    }

    IEnumerator CoShutDownDisplay()
    {
        float fShutDownTime = m_fShutDownTime - TimeManager.realtimeSinceStartup;

        if (fShutDownTime < 0f)
        {
            m_fShutDownTime = 0f;
            yield break;
        }

        // setText
        if (EpicTales.s_Instance.chatCanvas != null)
        {
            EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(string.Format(Translation.GetStr(10254), EpicTales.s_Instance.RemainTimeToString6((int)fShutDownTime)));
        }
        
        int iMin = (int)(fShutDownTime / 60);
        float fNowTime = 0f;
        if (iMin >= 10)
        {
            if (iMin > 10)
            {
                fNowTime = (iMin % 10) * 60 + TimeManager.realtimeSinceStartup;
            }
            else
            {
                fNowTime = 300f + TimeManager.realtimeSinceStartup;
            }
        }
        else if (iMin >= 5)
        {
            if(iMin > 5)
            {
                fNowTime = (iMin % 5) * 60 + TimeManager.realtimeSinceStartup;
            }
            else
            {
                fNowTime = 60f + TimeManager.realtimeSinceStartup;
            }
        }
        else if (iMin >= 1)
        {
            if (iMin > 1)
            {
                fNowTime = 60f + TimeManager.realtimeSinceStartup;
            }
            else
            {
                if (EpicTales.s_Instance.chatCanvas != null)
                {
                    EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(Translation.GetStr(10255));
                }
                m_fShutDownTime = 0f;
                yield break;
            }
        }
        else
        {
            if (EpicTales.s_Instance.chatCanvas != null)
            {
                EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(Translation.GetStr(10255));
            }
            m_fShutDownTime = 0f;
            yield break;
        }

        float fResetTime = fNowTime;

        while (fNowTime > 0f)
        {
            yield return null;
            fNowTime = fResetTime - TimeManager.realtimeSinceStartup;

            if(fNowTime <= 0f || m_bResetTime)
            {
                m_bResetTime = false;

                fShutDownTime = m_fShutDownTime - TimeManager.realtimeSinceStartup;

                if (fShutDownTime < 0f)
                {
                    m_fShutDownTime = 0f;
                    yield break;
                }

                iMin = (int)(fShutDownTime / 60);
                if (iMin >= 10)
                {
                    if (iMin > 10)
                    {
                        fNowTime = 10 * 60 + TimeManager.realtimeSinceStartup;
                    }
                    else
                    {
                        fNowTime = 300f + TimeManager.realtimeSinceStartup;
                    }
                }
                else if (iMin >= 5)
                {
                    if (iMin > 5)
                    {
                        fNowTime = 5 * 60 + TimeManager.realtimeSinceStartup;
                    }
                    else
                    {
                        fNowTime = 60f + TimeManager.realtimeSinceStartup;
                    }
                }
                else if (iMin >= 1)
                {
                    if (iMin > 1)
                    {
                        fNowTime = 60f + TimeManager.realtimeSinceStartup;
                    }
                    else
                    {
                        if (EpicTales.s_Instance.chatCanvas != null)
                        {
                            EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(Translation.GetStr(10255));
                        }
                        m_fShutDownTime = 0f;
                        yield break;
                    }
                }
                else
                {
                    if (EpicTales.s_Instance.chatCanvas != null)
                    {
                        EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(Translation.GetStr(10255));
                    }
                    m_fShutDownTime = 0f;
                    yield break;
                }

                fResetTime = fNowTime;

                // setText
                if (EpicTales.s_Instance.chatCanvas != null)
                {
                    EpicTales.s_Instance.chatCanvas.chatConn.SetMaintenanceMsg(string.Format(Translation.GetStr(10254), EpicTales.s_Instance.RemainTimeToString6((int)fShutDownTime)));
                }
            }
        }
    }

    public void SetShutDown(float fRemainTime)
    {
        float f_Time = fRemainTime;

        if (f_Time > 0f)
        {
            if(m_fShutDownTime == 0f)
            {
                m_fShutDownTime = f_Time + TimeManager.realtimeSinceStartup;
                StartShutDown();
            }
            else
            {
                float f_oldTime = m_fShutDownTime;

                m_fShutDownTime = f_Time + TimeManager.realtimeSinceStartup;

                if (Mathf.Abs(f_oldTime - m_fShutDownTime) > 1)
                {
                    m_bResetTime = true;
                }
            }
        }
    }
}
