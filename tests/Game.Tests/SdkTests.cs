using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SdkTests
	{
		// The login screen and the objects of the scene that LoginManager reaches (built inactive,
		// so that only LoginManager runs), shown to a player who is signed out.
		static LoginManager ShowLoginScreen()
		{
			LanberexService.SignOut();

			GameObject scene = new GameObject("LogoScene");
			scene.SetActive(false);
			EpicTales.s_Instance = scene.AddComponent<EpicTales>();
			EpicTales.s_Instance.mg_NetWorkCircleLoading = new GameObject("NetWorkCircleLoading");
			LogoSceneManager.s_Instance = scene.AddComponent<LogoSceneManager>();
			LogoSceneManager.s_Instance.mg_CheckUI = new GameObject("CheckUI");
			Translation.s_Instance = scene.AddComponent<Translation>();

			GameObject screen = new GameObject("LoginManager");
			screen.SetActive(false);
			LoginManager login = screen.AddComponent<LoginManager>();
			login.mg_FaceBookLoginBtn = new GameObject("FaceBookLoginBtn");
			login.mg_GoogleLoginBtn = new GameObject("GoogleLoginBtn");
			login.mg_GuestLoginBtn = new GameObject("GuestLoginBtn");
			login.mg_KakaoLoginBtn = new GameObject("KakaoLoginBtn");
			login.mg_TermsManager = new GameObject("TermsManager");
			login.mt_LoginInfoText = new GameObject("LoginInfoText").AddComponent<LocalizedText>();
			screen.SetActive(true);
			return login;
		}

		[Fact]
		public void GuestSignInGoesOnToTheServerList()
		{
			LoginManager login = ShowLoginScreen();
			Assert.True(login.mg_GuestLoginBtn.activeSelf);
			LogoSceneManager.s_Instance.mg_CheckUI.SetActive(true);

			login.GuestLogin();

			Assert.Equal(LanberexService.AuthType.Guest, LanberexService.CurrentAuthType);
			Assert.False(string.IsNullOrEmpty(LanberexService.CurrentPlayerUniqueId));
			Assert.False(LogoSceneManager.s_Instance.mg_CheckUI.activeSelf);
			Assert.True(EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf);
		}

		[Fact]
		public void GoogleSignInFailsAndOffersTheButtonsAgain()
		{
			LoginManager login = ShowLoginScreen();

			login.GoogleLogin();

			Assert.Equal(LanberexService.AuthType.None, LanberexService.CurrentAuthType);
			Assert.True(string.IsNullOrEmpty(LanberexService.CurrentPlayerUniqueId));
			Assert.True(login.mg_GuestLoginBtn.activeSelf);
			Assert.True(login.mg_GoogleLoginBtn.activeSelf);
			Assert.False(EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf);
		}

		// The event popup's page, whose link the version server gives, loads in the web view, which the popup then
		// shows.
		[Fact]
		public void TheEventPopupsPageLoads()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("MainMenuBtnManager.ClickEventPopup");

				System.Reflection.FieldInfo shown = typeof(EventPopup).GetField("bShowWebView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				Assert.True(TestGame.RunUntil(() => (bool)shown.GetValue(UIManager.s_Instance.m_EventPopup)));
			});
		}

		// The push topic the device starts with carries the language number OptionPopup saves, as
		// the topics it registers on a change do ("L3_" and the build type for language 3).
		[Fact]
		public void PushTopicCarriesTheSavedLanguage()
		{
			PlayerPrefs.SetInt("LanguageType", 3);
			GameObject go = new GameObject("GCMManager");
			GCMManager gcm = go.AddComponent<GCMManager>();
			PlayerPrefs.DeleteKey("LanguageType");
			Object.DestroyImmediate(go);

			Assert.Equal(string.Format("L{0}_{1}", 3, NetworkMgr.buildType.ToString()), gcm.globalTopicName);
		}

		// The push plugin answers a topic's registration with the topic's name, sent to the manager
		// by name; the global topic's answer ends its registration, which then runs its callback.
		[Fact]
		public void GlobalTopicRegistrationEndsOnThePluginsAnswer()
		{
			PlayerPrefs.SetInt("LanguageType", 3);
			GameObject go = new GameObject("GCMManager");
			GCMManager gcm = go.AddComponent<GCMManager>();
			GCMManager.token = "device token";
			bool registered = false;
			try
			{
				gcm.GCMRegistGlobalTopic(gcm.globalTopicName, () => registered = true);
				com.unity3d.player.UnityPlayer.UnitySendMessage("GCMManager", "topic_res", gcm.globalTopicName);
				for (int i = 0; i < 5; i++)
					EngineHost.RunFrame(0.1f);
			}
			finally
			{
				GCMManager.token = string.Empty;
				PlayerPrefs.DeleteKey("LanguageType");
				Object.DestroyImmediate(go);
			}

			Assert.True(registered);
		}
	}
}
