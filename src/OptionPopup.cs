/*
 * Drives the options screen: device toggles for music, sound effects, vibration, display, local
 * notifications, camera shake and damage effects, the server-side push setting, language cycling,
 * and entry points to logout, server change, coupon, login change, withdrawal and GM sub-popups.
 * Each device toggle follows one path: a Click handler flips a flag on EpicTales.s_Instance, a
 * Set…Flag method writes it to PlayerPrefs as 1 or 0, and a Refresh…Btn method moves the knob and
 * swaps the background sprite. SettingPopup must run when the screen opens, because the knobs only
 * match the stored state after a refresh. Sub-popups are created from bundle prefabs on first use,
 * reused afterwards, and shown over optionModalButton.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SimpleJson;

public class OptionPopup : UIPopup
{

	public LocalizedText languageText;

	public Image bgmBg;
	public Image esBg;
	public Image pushBg;
	public Image battleEndBg;
	public Image displayBg;
	public Image localPushBg;
	public Image cameraShakeBg;
	public Image damageEffBg;

	public GameObject bgmBtn;
	public GameObject esBtn;
	public GameObject pushBtn;
	public GameObject battleEndBtn;
	public GameObject displayBtn;
	public GameObject localPushBtn;
	public GameObject cameraShakeBtn;
	public GameObject damageEffBtn;

	/// <summary>
	/// A knob sits at local x = 50 when its setting is on and at x = -50 when it is off.
	/// </summary>
	private float OnXPos = 50.0f;
	private float OffXPos = -50.0f;
	
	public GameObject changeUserBtn;
	public GameObject logoutBtn;
	public GameObject kakaoLogoutBtn;
	
	public LocalizedText versionText;
	
	public GameObject couponObj;
	public CouponPopup couponPopup;
	public ChangeLoginPopup changeLoginPopup;
	public OptionChoosePopup optionChoosePopup;
	public WithdrawalPopup withdrawalPopup;

	public GMMenu gmMenuPopup;
	public ButtonSound gmMenuButtom;

	/// <summary>
	/// A blocker shown behind each sub-popup. Where it is left non-interactable, a tap outside the
	/// sub-popup does nothing; where it is interactable, ClickModalBtn closes the sub-popup.
	/// </summary>
	public Button optionModalButton;
	
	public GameObject introBtn;
	public GameObject guideBtn;
	
	public Sprite onBGSprite;
	public Sprite offBGSprite;
	
	void Awake()
	{
		// In the editor the GM menu button is shown and the intro and guide buttons are hidden. On
		// a device the GM button is hidden, and intro and guide appear only for build types
		// ordered before Real.
		if (Application.isEditor)
		{
			gmMenuButtom.gameObject.SetActive(true);
			introBtn.SetActive(false);
			guideBtn.SetActive(false);
		}
		else
		{
			gmMenuButtom.gameObject.SetActive(false);

			if (NetworkMgr.GetBuildType() < eBuildType.Real)
			{
				introBtn.SetActive(true);
				guideBtn.SetActive(true);
			}
			else
			{
				introBtn.SetActive(false);
				guideBtn.SetActive(false);
			}
		}
		
		if (NetworkMgr.isReviewVer)
		{
			if (couponObj.activeSelf) couponObj.SetActive(false);
		}
		// The parent of the local-notification background, the whole row, is hidden whenever this
		// popup wakes.
		localPushBg.transform.parent.gameObject.SetActive(false);
	}
	
	public void HidePopup()
	{
		// Closes one layer per call, checked in this order: choose dialog, coupon, login change,
		// withdrawal. Only when none of them is active does the options popup itself close through
		// UIManager.
		if (optionChoosePopup != null && optionChoosePopup.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
			optionChoosePopup.gameObject.SetActive (false);
		}
		else if (couponPopup != null && couponPopup.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
			couponPopup.gameObject.SetActive(false);
		}
		else if (changeLoginPopup != null && changeLoginPopup.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
			changeLoginPopup.gameObject.SetActive(false);
		}
		else if (withdrawalPopup != null && withdrawalPopup.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
			withdrawalPopup.gameObject.SetActive(false);
		}
		else
		{
			UIManager.s_Instance.HidePopup(POPUPNAME_E.OptionPopup);
		}
	}
	
	public void SettingPopup()
	{
		// Every refresh reads current state, so calling this again repaints the screen without
		// changing any setting.
		RefreshLanguageText();
		RefreshBtns();
		RefreshSSBtn();
		RefreshBGMhBtn();
		RefreshPushBtn();
		RefreshVersionText();
		RefreshVibrateBtn();
		RefreshDisplayBtn();
		RefreshLocalPushBtn();
		RefreshCameraShakeBtn();
		RefreshDamageEffBtn();
	}
	
	void RefreshBtns()
	{
		// Changing the user is offered only to guest accounts, and only on a device.
		if (LanberexService.CurrentAuthType == LanberexService.AuthType.Guest && !Application.isEditor)
		{
			changeUserBtn.SetActive (true);
		}
		else
		{
			changeUserBtn.SetActive (false);
		}
		
		// Kakao builds swap the normal logout button for the Kakao one.
		if (NetworkMgr.isKakao()) {
			logoutBtn.SetActive(false);
			kakaoLogoutBtn.SetActive(true);
		} else {
			logoutBtn.SetActive(true);
			kakaoLogoutBtn.SetActive(false);
		}
	}
	
	public void RefreshLaguage(int btnNum)
	{
		// Language changes only happen for build types ordered before Zone; otherwise the press
		// does nothing.
		if (NetworkMgr.GetBuildType() < eBuildType.Zone)
		{
			if(RootSingleTone.s_Instance != null)
			{
				// Topic names take the form "L", then the language enum's number, then "_" and the
				// build type name; the server topic adds "_" and the area code. The old topics are
				// dropped before the language changes, so the device stops getting messages for
				// the previous language.
				string oldValue = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, NetworkMgr.buildType.ToString());
				GCMManager.sInstance.GCMUnregistGlobalTopic(oldValue);
				
				string oldServerValue = string.Format("{0}_{1}", oldValue, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
				GCMManager.sInstance.GCMUnregistGlobalTopic(oldServerValue);
			}
			
			// btnNum is a step, for example +1 or -1. Stepping past either end wraps around:
			// JAPANESE_JP_2 + 1 becomes KOREAN_0, and KOREAN_0 - 1 becomes JAPANESE_JP_2.
			Translation.s_Instance.m_LocalizationType += btnNum;
			if (Translation.s_Instance.m_LocalizationType < eLocalizationType.KOREAN_0)
			{
				Translation.s_Instance.m_LocalizationType = eLocalizationType.JAPANESE_JP_2;
			}
			else if (Translation.s_Instance.m_LocalizationType > eLocalizationType.JAPANESE_JP_2)
			{
				Translation.s_Instance.m_LocalizationType = eLocalizationType.KOREAN_0;
			}
			
			// The choice is saved to PlayerPrefs and passed to LocalizedText, and the topics are
			// then registered again under the new language number.
			PlayerPrefs.SetInt("LanguageType", (int)Translation.s_Instance.m_LocalizationType);
			LocalizedText.Language = EnumNames.GetName(Translation.s_Instance.m_LocalizationType);
			
			if(RootSingleTone.s_Instance != null)
			{
				string temp = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, NetworkMgr.buildType.ToString());
				GCMManager.sInstance.GCMRegistGlobalTopic(temp);
				
				string serverValue = string.Format("{0}_{1}", temp, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
				GCMManager.sInstance.GCMRegistGlobalTopic(serverValue);
				
				GCMManager.sInstance.SendLanguage(temp);
			}
			
			// Besides this screen, the bag and seed-machine labels on the main user info are
			// rebuilt, since they hold already-formatted text.
			RefreshLanguageText();
			RefreshVersionText();
			RefreshGemBagText();
			RefreshShoesBagText();
			RefreshSeedMachineText();
		}
	}

	void RefreshVersionText()
	{
		// Shows a localized label followed by the build version and the minor version, each part
		// wrapped in its own colour tag.
		versionText.text = string.Format("<Color=#FFCC00>{0} :</Color> <Color=#FFF1BA>{1} {2}</Color>", Translation.GetStr(4019), NetworkMgr.buildVer, NetworkMgr.minorVer);
	}

	private void RefreshLanguageText()
	{
		switch (Translation.s_Instance.m_LocalizationType)
		{
			case eLocalizationType.KOREAN_0:
				// 설명 : 버튼을 누를 시 언어가 변경됩니다.
				languageText.text = Translation.GetStr(4023);
				break;
			case eLocalizationType.ENGLISH_1:
				// 설명 : 버튼을 누를 시 언어가 변경됩니다.
				languageText.text = Translation.GetStr(4024);
				break;
			case eLocalizationType.JAPANESE_JP_2:
				// 설명 : 버튼을 누를 시 언어가 변경됩니다.
				languageText.text = Translation.GetStr (4025);
				break;
		}
	}

	private void RefreshGemBagText()
	{
		// Each bag label is rewritten only when its count is above zero; at zero the old text
		// stays.
		if (EpicTales.s_Instance.m_iGemBagCount > 0)
		{
			MainUserInfo.sInstance.gemBagText.text = string.Format(Translation.GetStr(6080), EpicTales.s_Instance.m_iGemBagCount);
		}
	}

	private void RefreshShoesBagText()
	{
		if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
		{
			MainUserInfo.sInstance.shoesBagText.text = string.Format(Translation.GetStr(6080), EpicTales.s_Instance.m_iTrophyShoesBagCount);
		}
	}

	private void RefreshSeedMachineText()
	{
		if (EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0)
		{
			// Shows the days left out of seven: for example, SeedPackDay 3 gives 7 - 3 + 1 = 5,
			// and SeedPackDay 7 gives 1.
			MainUserInfo.sInstance.seedMachineText.text = string.Format(Translation.GetStr (6080), 7 - EpicTales.s_Instance.m_PackageShop.SeedPackDay + 1);
		}
	}

	private void SetBGMFlag()
	{
		// Each Set…Flag method saves its setting under its own PlayerPrefs key, as 1 for on and 0
		// for off.
		int iFlag = 0;
		if (EpicTales.s_Instance.m_bBgmSoundPaly)
		{
			iFlag = 1;
		}
		
		PlayerPrefs.SetInt("BgmSound", iFlag);
	}
	
	private void SetSSFlag()
	{
		int iFlag = 0;
		if (EpicTales.s_Instance.m_bEnvSoundPaly)
		{
			iFlag = 1;
		}
		
		PlayerPrefs.SetInt("EnvSound", iFlag);
	}
	
	private void SetVibrateFlag()
	{
		int iFlag = 0;
		if (EpicTales.s_Instance.m_bVibrate)
		{
			iFlag = 1;
		}
		
		PlayerPrefs.SetInt("Vibrate", iFlag);
	}

	private void SetDisplayFlag()
	{
		int iFlag = 0;
		if (EpicTales.s_Instance.m_bDisplay)
		{
			iFlag = 1;
		}
		
		PlayerPrefs.SetInt("Display", iFlag);
	}

	private void SetLocalPushFlag()
	{
		int iFlag = EpicTales.s_Instance.m_bLocalPush ? 1 : 0;

		PlayerPrefs.SetInt("LocalPush", iFlag);
	}
	
	private void SetCameraShakeFlag()
	{
		int iFlag = EpicTales.s_Instance.m_bCameraShake ? 1 : 0;
		
		PlayerPrefs.SetInt("CameraShake", iFlag);
	}
	
	private void SetDamageEffFlag()
	{
		int iFlag = EpicTales.s_Instance.m_bDamageEff ? 1 : 0;
		
		PlayerPrefs.SetInt("DamageEff", iFlag);
	}
	
	private void RefreshBGMhBtn()
	{
		if (EpicTales.s_Instance.m_bBgmSoundPaly)
		{
			bgmBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			bgmBg.sprite = onBGSprite;

			// BGM is started only when it is not already playing, so refreshing while music runs
			// does not restart the track.
			if (EpicTales.s_Instance.m_audioBoxMgr.m_BGM.isPlaying == false)
			{
				EpicTales.s_Instance.m_audioBoxMgr.PlayBgm(1, true);
			}
		}
		else
		{
			bgmBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			bgmBg.sprite = offBGSprite;

			// Turning music off stops it right away, so SettingPopup also applies the saved music
			// state, not just the knob position.
			EpicTales.s_Instance.m_audioBoxMgr.StopBgmSound();
		}
	}
	
	private void RefreshSSBtn()
	{
		if (EpicTales.s_Instance.m_bEnvSoundPaly)
		{
			esBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			esBg.sprite = onBGSprite;
		}
		else
		{
			esBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			esBg.sprite = offBGSprite;
		}
	}
	
	private void RefreshVibrateBtn()
	{
		if (EpicTales.s_Instance.m_bVibrate)
		{
			// The vibration setting drives the knob and background named for battle end.
			battleEndBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			battleEndBg.sprite = onBGSprite;
		}
		else
		{
			battleEndBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			battleEndBg.sprite = offBGSprite;
		}
	}

	private void RefreshDisplayBtn()
	{
		if (EpicTales.s_Instance.m_bDisplay)
		{
			displayBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			displayBg.sprite = onBGSprite;
		}
		else
		{
			displayBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			displayBg.sprite = offBGSprite;
		}
	}
	
	private void RefreshLocalPushBtn()
	{
		if (EpicTales.s_Instance.m_bLocalPush)
		{
			localPushBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			localPushBg.sprite = onBGSprite;
		}
		else
		{
			localPushBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			localPushBg.sprite = offBGSprite;
		}
	}
	
	private void RefreshCameraShakeBtn()
	{
		if (EpicTales.s_Instance.m_bCameraShake)
		{
			cameraShakeBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			cameraShakeBg.sprite = onBGSprite;
		}
		else
		{
			cameraShakeBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			cameraShakeBg.sprite = offBGSprite;
		}
	}
	
	private void RefreshDamageEffBtn()
	{
		if (EpicTales.s_Instance.m_bDamageEff)
		{
			damageEffBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			damageEffBg.sprite = onBGSprite;
		}
		else
		{
			damageEffBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			damageEffBg.sprite = offBGSprite;
		}
	}

	private void RefreshPushBtn()
	{
		// Push state comes from the server-side user info; only the value 1 counts as on, and any
		// other value shows as off.
		if (EpicTales.s_Instance.m_UserInfo.Push == 1)
		{
			pushBtn.transform.localPosition = new Vector3(OnXPos, 0, 0);
			pushBg.sprite = onBGSprite;
		}
		else
		{
			pushBtn.transform.localPosition = new Vector3(OffXPos, 0, 0);
			pushBg.sprite = offBGSprite;
		}
	}
	
	public void ClickBgmBtn()
	{
		// The flag is flipped, saved and then redrawn; the music refresh also starts or stops
		// playback.
		if (EpicTales.s_Instance.m_bBgmSoundPaly)
		{
			EpicTales.s_Instance.m_bBgmSoundPaly = false;
		}
		else
		{
			EpicTales.s_Instance.m_bBgmSoundPaly = true;
		}
		
		SetBGMFlag();
		RefreshBGMhBtn();
	}
	
	public void ClickSSBtn()
	{
		if (EpicTales.s_Instance.m_bEnvSoundPaly)
		{
			EpicTales.s_Instance.m_bEnvSoundPaly = false;
		}
		else
		{
			EpicTales.s_Instance.m_bEnvSoundPaly = true;
		}
		
		SetSSFlag();
		RefreshSSBtn();
	}
	
	public void ClickVibrateBtn()
	{
		if (EpicTales.s_Instance.m_bVibrate)
		{
			EpicTales.s_Instance.m_bVibrate = false;
		}
		else
		{
			EpicTales.s_Instance.m_bVibrate = true;
		}
		
		SetVibrateFlag();
		RefreshVibrateBtn();
	}

	public void ClickDisplayBtn()
	{
		if (EpicTales.s_Instance.m_bDisplay)
		{
			EpicTales.s_Instance.m_bDisplay = false;
		}
		else
		{
			EpicTales.s_Instance.m_bDisplay = true;
		}

		SetDisplayFlag();
		RefreshDisplayBtn();
	}
	
	public void ClickLocalPushBtn()
	{
		if (EpicTales.s_Instance.m_bLocalPush)
		{
			// 해제 버튼입니다.
			EpicTales.s_Instance.m_bLocalPush = false;

			// Turning local notifications off clears every scheduled notification.
			LanberexService.SendAllClearNotification();
		}
		else
		{
			// 설정 버튼입니다.
			EpicTales.s_Instance.m_bLocalPush = true;

			// Turning them on stores the flag right away and shows an explanation with no cancel
			// button; its OK only closes the dialog.
			ShowOptionChoosePopup();
			optionChoosePopup.SettingPopup(OptionChooseKind_E.LocalPush, false);
		}
		
		SetLocalPushFlag();
		RefreshLocalPushBtn();
	}
	
	public void ClickCameraShakeBtn()
	{
		if (EpicTales.s_Instance.m_bCameraShake)
		{
			EpicTales.s_Instance.m_bCameraShake = false;
		}
		else
		{
			EpicTales.s_Instance.m_bCameraShake = true;
		}
		
		SetCameraShakeFlag();
		RefreshCameraShakeBtn();
	}
	
	public void ClickDamageEffBtn()
	{
		if (EpicTales.s_Instance.m_bDamageEff)
		{
			EpicTales.s_Instance.m_bDamageEff = false;
		}
		else
		{
			EpicTales.s_Instance.m_bDamageEff = true;
		}
		
		SetDamageEffFlag();
		RefreshDamageEffBtn();
	}

	public void ClickPushBtn()
	{
		// Both branches send the new value to the server. Local state, the knob and the push
		// registration change only when the callback reports success, so a failed request leaves
		// everything as it was. The request runs as a coroutine on this popup, so it stops if the
		// popup is deactivated first.
		if (EpicTales.s_Instance.m_UserInfo.Push == 1)
		{
			StartCoroutine(NetworkMgr.Instance.UpdatePush(0, (success)=>{
				if(success){
					EpicTales.s_Instance.m_UserInfo.Push = 0;
					RefreshPushBtn();
					GCMManager.sInstance.GCMUnRegist();
				}			
			}));
		}
		else
		{
			StartCoroutine(NetworkMgr.Instance.UpdatePush(1, (success)=>{
				if(success){
					EpicTales.s_Instance.m_UserInfo.Push = 1;
					RefreshPushBtn();
					StartCoroutine(CoRegistToken());
				}
			}));
		}
	}

	/// <summary>
	/// Asks for a push token, then checks once per frame until GCMManager.token is non-empty. Only
	/// then does it register the language topic and the server topic, named the same way as in
	/// RefreshLaguage.
	/// </summary>
	IEnumerator CoRegistToken()
	{
		GCMManager.sInstance.GCMRegist();
		while (string.IsNullOrEmpty(GCMManager.token))
		{
			yield return null;
		}
		
		string value = string.Format("L{0}_{1}", (int)Translation.s_Instance.m_LocalizationType, NetworkMgr.buildType.ToString());
		GCMManager.sInstance.GCMRegistGlobalTopic(value);
		
		string serverValue = string.Format("{0}_{1}", value, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
		GCMManager.sInstance.GCMRegistGlobalTopic(serverValue);
	}
	
	public void ClickChangeServerButton()
	{
		ShowOptionChoosePopup();
		optionChoosePopup.SettingPopup(OptionChooseKind_E.ServerChange);
	}
	
	public void ClickLogOutBtn()
	{
		ShowOptionChoosePopup();
		optionChoosePopup.SettingPopup(OptionChooseKind_E.LogOut);
	}
	
	/// <summary>
	/// SetParent keeps the world position by default, so scale and local position are reset to seat
	/// the new instance inside this popup. A newly created instance is not re-activated here; the
	/// prefab's own active state applies. The caller must call SettingPopup afterwards to set the
	/// kind.
	/// </summary>
	void ShowOptionChoosePopup()
	{
		optionModalButton.gameObject.SetActive(true);
		optionModalButton.interactable = false;
		
		if (optionChoosePopup == null)
		{
			GameObject popup = BundleResources.Load("Prefabs/UI/Popup/OptionChoosePopup") as GameObject;
			GameObject instPopup = Instantiate(popup) as GameObject;
			optionChoosePopup = instPopup.GetComponent<OptionChoosePopup>();
			optionChoosePopup.transform.SetParent(this.transform);
			optionChoosePopup.transform.localScale = Vector3.one;
			optionChoosePopup.transform.localPosition = Vector3.zero;
		}
		else
		{
			optionChoosePopup.gameObject.SetActive(true);
		}
	}
	
	public void DeleteUser()
	{
		// Withdrawal uses a non-interactable blocker, so only the dialog's own buttons can close
		// it; its input is cleared on every open.
		optionModalButton.gameObject.SetActive(true);
		optionModalButton.interactable = false;
		
		if (withdrawalPopup == null)
		{
			GameObject popup = BundleResources.Load("Prefabs/UI/Popup/WithdrawalPopup") as GameObject;
			GameObject instPopup = Instantiate(popup) as GameObject;
			withdrawalPopup = instPopup.GetComponent<WithdrawalPopup>();
			withdrawalPopup.transform.SetParent(this.transform);
			withdrawalPopup.transform.localScale = Vector3.one;
			withdrawalPopup.transform.localPosition = Vector3.zero;
		}
		else
		{
			withdrawalPopup.gameObject.SetActive(true);
		}
		
		withdrawalPopup.SettingPopup();
	}
	
	public void ClickChangeLoginBtn()
	{
		optionModalButton.gameObject.SetActive(true);
		// The blocker is interactable here, so a tap outside closes the login-change popup through
		// ClickModalBtn. The blocker is shown for every account type, but the popup is opened only
		// for guests.
		optionModalButton.interactable = true;
		
		if (LanberexService.CurrentAuthType == LanberexService.AuthType.Guest)
		{
			if (changeLoginPopup == null)
			{
				GameObject popup = BundleResources.Load("Prefabs/UI/Popup/ChangeLoginPopup") as GameObject;
				GameObject instPopup = Instantiate(popup) as GameObject;
				changeLoginPopup = instPopup.GetComponent<ChangeLoginPopup>();
				changeLoginPopup.transform.SetParent(this.transform);
				changeLoginPopup.transform.localScale = Vector3.one;
				changeLoginPopup.transform.localPosition = Vector3.zero;
			}
			else
			{
				changeLoginPopup.gameObject.SetActive(true);
			}
		}
	}
	
	public void ClickCouponPopup()
	{
		optionModalButton.gameObject.SetActive(true);
		optionModalButton.interactable = false;
		
		if (couponPopup == null)
		{
			GameObject popup = BundleResources.Load("Prefabs/UI/Popup/CouponPopup") as GameObject;
			GameObject instPopup = Instantiate(popup) as GameObject;
			couponPopup = instPopup.GetComponent<CouponPopup>();
			couponPopup.transform.SetParent(this.transform);
			couponPopup.transform.localScale = Vector3.one;
			couponPopup.transform.localPosition = Vector3.zero;
		}
		else
		{
			couponPopup.gameObject.SetActive(true);
		}
		// SettingPopup runs whether the coupon popup was just created or reused.
		couponPopup.SettingPopup();
	}
	
	public void ClickCustomerBtn()
	{
		// HidePopup closes only the top sub-popup if one is open; otherwise it closes the options
		// popup before the customer center opens.
		HidePopup ();
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.CustomerCenterPopup);
		UIManager.s_Instance.m_CustomerCenterPopup.SettingPopup();
	}
	
	public void ClickGameTermsBtn()
	{
		HidePopup ();
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.GameTermsPopup);
		UIManager.s_Instance.m_GameTermsPopup.SettingPopup();
	}
	
	public void ClickModalBtn()
	{
		// Only the login-change popup and the GM menu are closed here, the two sub-popups opened
		// with an interactable blocker.
		optionModalButton.gameObject.SetActive(false);
		
		if (changeLoginPopup != null && changeLoginPopup.gameObject.activeSelf)
		{
			changeLoginPopup.gameObject.SetActive(false);
		}
		else if (gmMenuPopup != null && gmMenuPopup.gameObject.activeSelf)
		{
			gmMenuPopup.gameObject.SetActive(false);
		}
	}
	
	public void ShowGMMenu()
	{
		// GM 메뉴
		if (gmMenuPopup == null)
		{
			GameObject popup = BundleResources.Load("Prefabs/UI/Popup/GMMenuPopup") as GameObject;
			GameObject instPopup = Instantiate(popup) as GameObject;
			gmMenuPopup = instPopup.GetComponent<GMMenu>();
			gmMenuPopup.transform.SetParent(this.transform);
			gmMenuPopup.transform.localScale = Vector3.one;
			gmMenuPopup.transform.localPosition = Vector3.zero;
		}
		else
		{
			gmMenuPopup.gameObject.SetActive(true);
		}
		
		optionModalButton.gameObject.SetActive(true);
		optionModalButton.interactable = true;
	}
	
	public void ClickAllSkip()
	{
		// Started by method name; it waits 0.3 seconds, then plays the movie.
		StartCoroutine("LoadMovie");
	}

	private IEnumerator LoadMovie()
	{
		DBG.Log("something1");
		yield return new WaitForSeconds(0.3f);
		ShowMovie();
		yield return new WaitForEndOfFrame();
	}

	private void ShowMovie()
	{
		// Plays full.mp4 from the persistent path as a file URL on a black background; any input
		// stops it.
		Handheld.PlayFullScreenMovie("file:///" + RootSingleTone.s_Instance.persistantPath + "/full.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
	
	public void ClickGuideInit()
	{
		// On iPhone the game restarts in place; on other platforms the application quits.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			RootSingleTone.s_Instance.Restart();
		}
		else
		{
			Application.Quit();
		}
	}
	
	IEnumerator CoGuideInit()
	{
		EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
		// Shows the warning popup with a fixed code, sets bPatchTry, then waits each frame until
		// the flag is cleared or the root singleton is gone.
		EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.PatchNotEnoughSpace, "(CODE : 111)");
		RootSingleTone.s_Instance.bPatchTry = true;
		while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bPatchTry)
		{
			yield return null;
		}
	}
}
