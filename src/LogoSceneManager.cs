/*
 * Drives the logo and login scene as a step machine: `m_NowProcessStep` selects what `Process`
 * shows or starts, and `NextProcess` moves to the next enum value and runs `Process` again. Each
 * data step sets the progress bar, then starts a coroutine that sends an encrypted request to the
 * game server. On success the coroutine copies the results into `EpicTales.s_Instance` and calls
 * `NextProcess` to continue the chain. On failure it hands the response to
 * `NetworkMgr.Instance.ProcessError` and stops, so the step is not advanced. When the step reaches
 * Max, the chat connection is initialised and the game story or the main scene follows.
 */
using Locus.NetMessage;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

using System.Security.Cryptography;

using SimpleJson;

public class LogoSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in `Awake` and cleared in `OnDestroy`, so it is non-null only while this scene's manager
    /// exists.
    /// </summary>
    public static LogoSceneManager s_Instance = null;
    public GameObject mg_GameStoryPrefab;
    public GameObject mg_CheckUI;
    public LocalizedText mt_CheckStateText;
    public UIProgressBar m_UIProgressBar;
    public GameObject mi_LogoBase;
    public GameObject mi_LoginBG;

    /// <summary>
    /// Indexed by the integer value of the step enum: element i belongs to the step whose value is
    /// i. `Process` and `GetNowProcessObj` both rely on that order.
    /// </summary>
    public GameObject[] mg_ProcessObj;

    public Image mi_LoadingImage;
    public LocalizedText mt_JoinText;

    public Sprite msp_UseKakaoImage;
    /// <summary>
    /// Advanced only by `NextProcess` (+1) or set directly by `Start`, `ReServerList` and
    /// `ReLogin`. Every change is followed by a call to `Process`.
    /// </summary>
    LogoSceneProcessStep_E m_NowProcessStep;

    void Awake()
	{
		s_Instance = this;
	}

    // Use this for initialization
    void Start()
    {
        if (NetworkMgr.isKakao())
        {
            // With Kakao, the login background uses `msp_UseKakaoImage` in place of the sprite it
            // was built with.
            mi_LoginBG.GetComponent<Image>().sprite = msp_UseKakaoImage;
        }

        // The loading image and join text stay hidden until `NextProcess` reaches Max.
        mi_LoadingImage.gameObject.SetActive(false);
        mt_JoinText.gameObject.SetActive(false);

        m_NowProcessStep = LogoSceneProcessStep_E.Logo;

        Process();
    }

    /// <summary>
    /// Escape closes one layer per key press, checked in a fixed order: warning popup, banner,
    /// server list, create-user popup, then the quit popup. Each handled case returns, so a later
    /// layer is only touched when no earlier one applies.
    /// </summary>
    void Update()
    {
        if( Input.GetKeyDown( KeyCode.Escape ) == true )
        {
            if( EpicTales.s_Instance != null && EpicTales.s_Instance.warningPopup.gameObject.activeSelf )
            {
                EpicTales.s_Instance.warningPopup.InputEscape();
                return;
            }
            else if( EpicTales.s_Instance.isBannerOpen == true )
            {
                EpicTales.s_Instance.m_BannerPopupMgr.OnHide();
                return;
            }

            if(ServerSelectManager.sInstance != null)
            {
                if (ServerSelectManager.sInstance.m_ServerList.gameObject.activeSelf)
                {
                    ServerSelectManager.sInstance.CloseServerList();
                    return;
                }
                else if (ServerSelectManager.sInstance.mg_CreateUserPopup.activeSelf)
                {
                    ServerSelectManager.sInstance.ClickReServerList();
                    return;
                }
            }

            // The quit popup is toggled, not just shown: a second Escape press hides it again.
            if( EpicTales.s_Instance.gameQuitPopup != null )
            {
                if( EpicTales.s_Instance.gameQuitPopup.activeSelf )
                {
                    EpicTales.s_Instance.gameQuitPopup.SetActive( false );
                    return;
                }
                else
                {
                    EpicTales.s_Instance.gameQuitPopup.SetActive( true );
                    return;
                }
            }
        }
    }

    void OnDestroy()
	{
		s_Instance = null;
	}

    /// <summary>
    /// Applies the UI and starts the work for the current step. The progress values rise in branch
    /// order, for example `SettingLoading(0.2f)` puts the bar at 20% for SoulStoneInfo. Logo and
    /// ServerSelect start nothing, so the scene stays there until `NextProcess`, `ReServerList` or
    /// `ReLogin` is called from elsewhere.
    /// </summary>
    void Process()
    {
        if (m_NowProcessStep == LogoSceneProcessStep_E.Logo)
        {
            mg_CheckUI.SetActive(false);
            mi_LogoBase.SetActive(true);
            mi_LoginBG.SetActive(false);
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.ServerSelect)
        {
            mg_CheckUI.SetActive(false);
            m_UIProgressBar.gameObject.SetActive(true);
            //서버선택 화면으로 대기
        }
        else if( m_NowProcessStep == LogoSceneProcessStep_E.SoulStoneInfo )
        {
            SettingLoading( 0.2f );
            StartCoroutine(CoSoulStoneInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.AdventureInfo)
        {
            SettingLoading(0.3f);
            StartCoroutine(CoAdventureStage());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.DungeonInfo)
        {
            SettingLoading(0.35f);
            StartCoroutine(CoDungeonStage());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.AchievementInfo)
        {
            SettingLoading(0.4f);
            StartCoroutine(CoAchievementInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.CoinExchangeInfo)
        {
            SettingLoading(0.5f);
            StartCoroutine(CoCoinExchangeInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.HeroStoryInfo)
        {
            SettingLoading(0.6f);
            StartCoroutine(CoHeroStoryInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.AbyssInfo)
        {
            SettingLoading(0.65f);
            StartCoroutine(CoAbyssInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.ProductionInfo)
        {
            SettingLoading(0.7f);
            StartCoroutine(CoProductionInfo());
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.ProductionFusionInfo)
        {
            SettingLoading(0.75f);
            StartCoroutine(CoProductionFusionInfo());
        }       
        else if( m_NowProcessStep == LogoSceneProcessStep_E.GuildInfo )
        {
            SettingLoading( 0.8f );
            // The guild request takes a callback instead of having its own coroutine here.
            // `getMyGuildBasicOPRDelegate` is what advances the step.
            StartCoroutine( GuildMgr.s_Instance.getMyGuildBasicInfoOPR( getMyGuildBasicOPRDelegate ) );
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.ArenaInfo)
        {
            SettingLoading(0.85f);
            StartCoroutine( CoGetArenaInfo() );
        }        
        else if (m_NowProcessStep == LogoSceneProcessStep_E.GoldenIslandInfo)
        {
            SettingLoading(0.9f);
            StartCoroutine( CoGoldenIslandInfo() );
        }        
        else if( m_NowProcessStep == LogoSceneProcessStep_E.ConsumeInfo )
        {
            SettingLoading( 0.95f );
            StartCoroutine( CoConsumeInfo() );
        }
        else if (m_NowProcessStep == LogoSceneProcessStep_E.ClientData)
        {
            mg_CheckUI.SetActive(true);
            m_UIProgressBar.gameObject.SetActive(false);

            mi_LogoBase.SetActive(false);
            mi_LoginBG.SetActive(true);
        }
        else
        {
            mg_CheckUI.SetActive(true);
            mi_LogoBase.SetActive(false);
            mi_LoginBG.SetActive(true);
        }


        // Activates only the process object whose index equals the step value and hides all the
        // others. A step whose value is at or beyond the array length leaves every object hidden.
        for (int i = 0; i < mg_ProcessObj.Length; i++)
        {
            if (m_NowProcessStep == (LogoSceneProcessStep_E)i)
            {
                mg_ProcessObj[i].SetActive(true);
            }
            else 
            {
                mg_ProcessObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns to the server selection step from outside, for example after a user leaves the
    /// create-user popup.
    /// </summary>
    public void ReServerList()
    {
        m_NowProcessStep = LogoSceneProcessStep_E.ServerSelect;
        Process();
    }

    public void ReLogin()
    {
        m_NowProcessStep = LogoSceneProcessStep_E.Login;
        Process();
    }

    /// <summary>
    /// Stores the guild id and name on `EpicTales` and advances. The return code is not checked
    /// here, so the step moves on whatever code arrives.
    /// </summary>
    void getMyGuildBasicOPRDelegate( sbyte returnCode, int myGuildId, string myGuildName )
    {
        EpicTales.s_Instance.myGuildId = myGuildId;
        EpicTales.s_Instance.myGuildName = myGuildName;
        NextProcess();
        DBG.Log( "My Guild Id = " + myGuildId + "My Guild Name = " + myGuildName );
    }

    public void NextProcess()
    {
        // Relies on the enum values being consecutive, so +1 is the next step and Max comes after
        // the last real step.
        m_NowProcessStep += 1;

        if (m_NowProcessStep == LogoSceneProcessStep_E.Max)
        {
            if( RootSingleTone.s_Instance != null )
            {
                // Reuses the chat connection kept on `RootSingleTone` if one exists; otherwise it
                // creates a GameObject named "chatConn" with a `ChatConnObj` and registers it
                // there. Either way `Initialize` is called once per arrival at Max.
                ChatConnObj chatConnObj = RootSingleTone.s_Instance.GetChatConnObj();
                if( chatConnObj == null )
                {
                    // 아직 없다면 생성
                    GameObject newGo = new GameObject( "chatConn" );
                    chatConnObj = newGo.AddComponent< ChatConnObj >();
                    RootSingleTone.s_Instance.SetChatConnObj( chatConnObj );
                }

                chatConnObj.Initialize();
            }

            // The progress bar is filled and then hidden, together with the check UI and the
            // network circle. The loading image and join text are shown in their place.
            SettingLoading( 1.0f );
            mg_CheckUI.SetActive(false);
            EpicTales.s_Instance.mg_NetWorkCircleLoading.gameObject.SetActive(false);
            m_UIProgressBar.gameObject.SetActive(false);

            mi_LoadingImage.gameObject.SetActive(true);
            mt_JoinText.gameObject.SetActive(true);

            // The flag is cleared before the story plays, so the story is shown at most once for
            // as long as `RootSingleTone` keeps that value.
            if (RootSingleTone.s_Instance.bFirstStory)
            {
                RootSingleTone.s_Instance.bFirstStory = false;
                GameStory();
            }
            else
            {
                if( EpicTales.s_Instance != null )
                {
                    // `CleanUp` runs as a coroutine on `EpicTales` rather than on this component,
                    // so it belongs to that object and not to this scene's manager.
                    EpicTales.s_Instance.StartCoroutine( EpicTales.s_Instance.CleanUp() );
                }

                SceneManager.s_Instance.ChangeScene("MainScene");
            }
        }
        else
        {
            Process();
        }
    }

    /// <summary>
    /// Instantiates the story prefab under this object and fits it to its parent, then starts it
    /// through `SettingStart`.
    /// </summary>
    void GameStory()
    {
        GameObject story = (GameObject)GameObject.Instantiate(mg_GameStoryPrefab, Vector3.zero, Quaternion.identity);
        story.transform.SetParent(this.transform);
        RectTransform storyRect = story.GetComponent<RectTransform>();
        // Zero offsets make the rect match its anchors, so with stretched anchors the story fills
        // its parent.
        storyRect.offsetMax = Vector2.zero;
        storyRect.offsetMin = Vector2.zero;
        // Resets the scale, because `SetParent` with one argument keeps the world transform and
        // can leave a scale other than one under a scaled canvas.
        story.transform.localScale = Vector3.one;

        story.GetComponent<GameStory>().SettingStart();
    }

    public void SettingStateText( string msg )
    {
        mt_CheckStateText.text = msg;
    }

    /// <summary>
    /// `cntValue` defaults to an empty string, so calls that pass only a value also clear any count
    /// text set before.
    /// </summary>
    public void SettingLoading( float value, string cntValue = "" )
    {
        m_UIProgressBar.CntValue = cntValue;
        m_UIProgressBar.Value = value;
    }  

    /// <summary>
    /// Uses the same enum-to-index mapping as `mg_ProcessObj`; at Max or any step with no matching
    /// element the index is out of range.
    /// </summary>
    public GameObject GetNowProcessObj()
    {
        return mg_ProcessObj[ (int)m_NowProcessStep ];
    }

    /// <summary>
    /// Each record in the list is passed to `SetAdventrueInfo` one by one. An empty list stores
    /// nothing and still advances.
    /// </summary>
    public IEnumerator CoAdventureStage()
    {
        Response<List<DicAdventure>> res = NetConnectionExtension.SendOPREncrypted<List<DicAdventure>>(NetworkMgr.GameServer, "sendAdventureInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            for (int i = 0; i < res.Result.Count; i++)
            {
                EpicTales.s_Instance.SetAdventrueInfo(res.Result[i]);
            }
            NextProcess();
        }
        else
        {
            // On failure the step is not advanced, so the load halts here and recovery is left to
            // `ProcessError`.
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoDungeonStage()
    {
        Response<List<SvrDungeon>> res = NetConnectionExtension.SendOPREncrypted<List<SvrDungeon>>(NetworkMgr.GameServer, "sendDungeonInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            for (int i = 0; i < res.Result.Count; i++)
            {
                // Records go to `SetDungeonInfo` with true as the second argument, the same way
                // `CoAbyssInfo` passes true.
                EpicTales.s_Instance.SetDungeonInfo(res.Result[i], true);
            }
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoSoulStoneInfo()
    {
        Response<List<SvrSoulStone>> res = NetConnectionExtension.SendOPREncrypted<List<SvrSoulStone>>(NetworkMgr.GameServer, "sendSoulStoneInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if ( res.IsSucceeded )
        {
            // Unlike most steps, the whole list is handed over in one `SetSoulStoneInfo` call.
            EpicTales.s_Instance.SetSoulStoneInfo( res.Result );
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoCoinExchangeInfo()
    {
        Response<List<SvrCoinExchange>> res = NetConnectionExtension.SendOPREncrypted<List<SvrCoinExchange>>(NetworkMgr.GameServer, "sendCoinExchangeInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if( res.IsSucceeded )
        {
            // The dictionary is emptied before refilling, so entries from an earlier load that the
            // server no longer returns do not remain.
            EpicTales.s_Instance.coinExchangeDic.Clear();

            for( int i = 0; i < res.Result.Count; ++i )
            {
                EpicTales.s_Instance.SetCoinExchangeInfo( res.Result[ i ] );
            }
            
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoHeroStoryInfo()
    {
        // One response carries two lists. `Result1` holds hero stories and `Result2` holds the
        // arena story partners.
        Response<List<SvrHeroStory>, List<ArenaSystem.ArenaStoryDTO> > res = NetConnectionExtension.SendOPREncrypted<List<SvrHeroStory>, List<ArenaSystem.ArenaStoryDTO> >(NetworkMgr.GameServer, "sendHeroStoryInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();
        if (res.IsSucceeded)
        {
            for (int i = 0; i < res.Result1.Count; i++)
            {
                EpicTales.s_Instance.SetHeroStoryInfo(res.Result1[i]);
            }

            // The list object from the response is stored as it is, not copied item by item.
            EpicTales.s_Instance.m_ArenaStoryPartner = res.Result2;
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoAbyssInfo()
    {
        Response<List<SvrAbyss>> res = NetConnectionExtension.SendOPREncrypted<List<SvrAbyss>>(NetworkMgr.GameServer, "sendAbyssInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            for (int i = 0; i < res.Result.Count; i++)
            {
                EpicTales.s_Instance.SetAbyssInfo(res.Result[i], true);
            }
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoProductionInfo()
    {
        // One request returns the four production buildings as single objects plus a list of
        // training entries.
        Response<SvrProductionTown, SvrProductionMine, SvrProductionMagicSociety, SvrProductionPort, List<SvrProductionTraining>> res = NetConnectionExtension.SendOPREncrypted<SvrProductionTown, SvrProductionMine, SvrProductionMagicSociety, SvrProductionPort, List<SvrProductionTraining>>(NetworkMgr.GameServer, "sendProductionInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            // Each call selects the `SetProductionInfo` overload that matches the type of its
            // argument.
            EpicTales.s_Instance.SetProductionInfo( res.Result1 );
            EpicTales.s_Instance.SetProductionInfo( res.Result2 );
            EpicTales.s_Instance.SetProductionInfo( res.Result3 );
            EpicTales.s_Instance.SetProductionInfo( res.Result4 );
            for ( int i = 0; i < res.Result5.Count; i++)
            {
                EpicTales.s_Instance.SetProductionTrainingInfo( res.Result5[i] );
            }

            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError( res );
            DBG.Log( res.ReturnCode );
            yield break;
        }
    }

    public IEnumerator CoProductionFusionInfo()
    {
        Response<SvrProductionFusion> res = NetConnectionExtension.SendOPREncrypted<SvrProductionFusion>(NetworkMgr.GameServer, "sendProductionFusionInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            // The fusion data goes through another `SetProductionInfo` overload, this time for
            // `SvrProductionFusion`.
            EpicTales.s_Instance.SetProductionInfo( res.Result );

            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }

    public IEnumerator CoAchievementInfo()
    {
        Response<List<SvrAchievement>> res = NetConnectionExtension.SendOPREncrypted<List<SvrAchievement>>(NetworkMgr.GameServer, "sendAchievementInfoOPR");
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            for (int i = 0; i < res.Result.Count; i++)
            {
                EpicTales.s_Instance.SetAchievementInfo(res.Result[i]);
            }
            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }
    
    /// <summary>
    /// Only `Result2`, the arena data, is used. The bool in `Result1` is read nowhere here.
    /// </summary>
    public IEnumerator CoGetArenaInfo()
    {
        Response< bool, ArenaSystem.Arena > res = NetConnectionExtension.SendOPREncrypted< bool, ArenaSystem.Arena >( NetworkMgr.GameServer, "sendMyArenaInfo" );
        yield return res.WaitUntilDoneWithLoadingBar();

        if( res.IsSucceeded )
        {
            // This success path stores the arena info and does not call `NextProcess`.
            EpicTales.s_Instance.SetMyArenaInfo( res.Result2 );    
        }
        else
        {
            NetworkMgr.Instance.ProcessError( res );
            DBG.Log( res.ReturnCode );
            yield break;
        }
    }

    /// <summary>
    /// Runs the in-app purchase refresh as a coroutine on `NetworkMgr` and waits for it to finish,
    /// showing the network circle while it runs. There is no failure branch, so this step always
    /// advances.
    /// </summary>
    public IEnumerator CoConsumeInfo()
    {
        if( EpicTales.s_Instance != null )
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive( true );
        }

        yield return NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.CoIAPRefresh(true));

        if( EpicTales.s_Instance != null )
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive( false );
        }

        // Fills the bar and waits one frame before advancing, so the full bar is drawn at least
        // once before `NextProcess` hides it at Max.
        SettingLoading( 1.0f );
        yield return null;

        NextProcess();
    }

    public IEnumerator CoGoldenIslandInfo()
    {
        if( EpicTales.s_Instance != null )
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive( true );
        }

        // The request is sent with 0 as an argument. The three results are passed together to
        // `SetMyGoldenIslandInfo`.
        Response<LeagueSystem.LeagueRankNow, int, int> res = NetConnectionExtension.SendOPREncrypted<LeagueSystem.LeagueRankNow, int, int>(NetworkMgr.GameServer, "sendGetCurrentMyInfo", 0 );
        yield return res.WaitUntilDoneWithLoadingBar();

        if (res.IsSucceeded)
        {
            // The network circle shown above is not hidden in this coroutine; `NextProcess` hides
            // it when the step reaches Max.
            EpicTales.s_Instance.SetMyGoldenIslandInfo( res.Result1, res.Result2, res.Result3 );

            NextProcess();
        }
        else
        {
            NetworkMgr.Instance.ProcessError(res);
            DBG.Log(res.ReturnCode);
            yield break;
        }
    }
}
