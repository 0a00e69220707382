/*
 * Hosts the guild screen, where a row of tab buttons switches between sub-menus and popups. Each
 * sub-menu or popup is loaded from a bundle prefab the first time it is needed, parented under
 * this object, and afterwards only re-enabled. myGuildRecv caches the player's guild, and together
 * with EpicTales' myGuildId and myGuildName it decides the layout: members get info, board and
 * (for the master) administration tabs, while non-members get the create tab. currentBtnIdx serves
 * both as an index into menuButtonList and as an AllianceMenuKind_E value, so the button order
 * must match the enum. The screen also shows the guild notice, edits it and sends changes to the
 * server.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GuildSystem;
using Locus.NetMessage;


public class AllianceMenu : UIMenu
{
    public AllianceListMenu allianceListMenu;				// 가입가능 길드 리스트
    public CreateAllianceMenu createAlliaceMenu;			// 길드 생성
    public AllianceInfoMenu allianceInfoMenu;				// 길드 정보
    public AllianceAdministrationMenu adminMenu;			// 길드 관리
    public GuildBoardMenu boardMenu;						// 게시판

    public ManaSpringMenu manaSpringPopup;					// 마나샘
    public DinnerMenu diningPopup;							// 만찬회

    public AllianceInfoPopup allianceInfoPopup;				// 다른길드 정보

    public GameObject notiObj;								// 공지mark
	public InputField notiInputField;						// 에디터용 inputField
	public InputField liveNotiInputField;					// 실기기용 inputField
    public GameObject notiBtn;
    public Text notiText;

    public Image[] menuButtonList;							// menu 버튼
    /// <summary>
    /// The selected tab. It persists across SettingMenu calls, so reopening the screen returns to
    /// the last tab when that tab is still allowed.
    /// </summary>
    private int currentBtnIdx;
    /// <summary>
    /// Set on the first SettingMenu call that finds a guild, so a member's first visit opens the
    /// info tab.
    /// </summary>
    private bool bFirstInit;
    public Sprite enableButtonImg;
    public Sprite disableButtonImg;

    /// <summary>
    /// The player's cached guild, or null when there is none. SwitchButton reads its MasterId, and
    /// the dining and notice code read its fields.
    /// </summary>
    [HideInInspector]
    public Guild myGuildRecv;
    
    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
    }

    public void SettingMenu()
    {
        // Closes the three popups first, so the redraw starts from a bare tab.
        AllHidePopup();
        SetMenuInfo();
    }

    // tooltip 이미지 바뀌었으면 강제로 갱신해줌
    public override void ShowTooltip()
    {
        if (diningPopup != null)
        {
            diningPopup.SetToolTip();
        }
    }

    private void SetMenuInfo()
    {
        // For members, the tabs switch to the member set, and a create-tab selection falls back to
        // the info tab.
        if(EpicTales.s_Instance.myGuildId > 0)
        {
            SwitchButton(true);
            
            if(bFirstInit == false)
            {
                bFirstInit = true;
                currentBtnIdx = (int)AllianceMenuKind_E.AllianceInfo;
            }

            if(currentBtnIdx == (int)AllianceMenuKind_E.CreateAlliance)
                currentBtnIdx = (int)AllianceMenuKind_E.AllianceInfo;
        }
        else
        {
            // For non-members, every kind numbered at or above AllianceInfo is treated as
            // member-only and falls back to the list tab.
            SwitchButton(false);
            
            if(currentBtnIdx >= (int)AllianceMenuKind_E.AllianceInfo)
                currentBtnIdx = (int)AllianceMenuKind_E.AllianceList;
        }

        // The menu switch runs after SwitchButton, and ChangeButton highlights only buttons that
        // SwitchButton has left active.
        ChangeMenu((AllianceMenuKind_E)currentBtnIdx);
        ChangeButton(currentBtnIdx);
    }

    // 길드 메뉴 전환
    public void ChangeAllianceMenuButton(int btnNum)
    {
        // Tapping the current tab does nothing, so its sub-menu is not refreshed again.
        if (currentBtnIdx == btnNum)
            return;

        currentBtnIdx = btnNum;  
        
        // Open popups are closed first. The info popup closes without re-showing the list, because
        // ChangeMenu decides which sub-menu to show.
        if (allianceInfoPopup != null && allianceInfoPopup.gameObject.activeSelf)
            HideAllianceInfoPopup(false);

        if (manaSpringPopup != null && manaSpringPopup.gameObject.activeSelf)
            HideManaSpringPopup();

        if (diningPopup != null && diningPopup.gameObject.activeSelf)
            HideDiningPopup();

        ChangeButton(btnNum);
        ChangeMenu((AllianceMenuKind_E)btnNum);
    }
    
    // 길드 가입 승인 시
    public void JoinAllianceSetting(Guild guild)
    {
        // The guild is cached even when it is null or has a GId of 0 or less, but only a positive
        // GId records the player's guild id and name and moves chat to the guild channel.
        myGuildRecv = guild;
        if (guild != null && guild.GId > 0)
        {
            EpicTales.s_Instance.myGuildId = guild.GId;
            EpicTales.s_Instance.myGuildName = guild.GName;
            RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
        }
        
        SetJoinAlliance();
    }

    public void WithdrawalAlliance()
    {
        // Clears the cached guild and the player's guild id and name, switches to the non-member
        // layout, then moves chat off the guild channel.
        myGuildRecv = null;
        EpicTales.s_Instance.myGuildId = 0;
        EpicTales.s_Instance.myGuildName = string.Empty;

        SetWithdrawalAlliance();

        RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
    }

    private void SetWithdrawalAlliance()
    {
        ChangeMenu(AllianceMenuKind_E.AllianceList);
        // Hides the member buttons. The list tab's button is not among the names SwitchButton
        // handles, so its visibility is left as it is.
        SwitchButton(false);
        ChangeButton((int)AllianceMenuKind_E.AllianceList);
    }

    private void SetJoinAlliance()
    {
        ChangeMenu(AllianceMenuKind_E.AllianceInfo);
        // SwitchButton must run before ChangeButton, which skips inactive buttons. In the other
        // order the info button, hidden for non-members, would not be highlighted and
        // currentBtnIdx would not move to it.
        SwitchButton(true);
        ChangeButton((int)AllianceMenuKind_E.AllianceInfo);
    }
    
    // 버튼 켜기,끄기
    public void SwitchButton(bool bJoin)
    {
        if (bJoin == true) // 길드 가입시
        {
            foreach (var btn in menuButtonList)
            {
                // Buttons are matched by GameObject name, and any button with another name is left
                // untouched.
                switch (btn.name)
                {
                    case "CreateAllianceButton":
                        btn.gameObject.SetActive(false);
                        break;
                    case "BoardButton":
                        btn.gameObject.SetActive(true);
                        break;
                    case "AdministrationButton":
                        // Only the guild master sees the administration button; with no cached
                        // guild it stays hidden.
                        if (myGuildRecv != null && myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
                        {
                            btn.gameObject.SetActive(true);
                        }
                        else
                        {
                            btn.gameObject.SetActive(false);
                        }
                        break;
                    case "AllianceInfoButton":
                        btn.gameObject.SetActive(true);
                        break;
                }
            }            
        }
        else // 길드 탈퇴 및 미가입시
        {
            foreach (var btn in menuButtonList)
            {
                switch (btn.name)
                {
                    case "CreateAllianceButton":
                        btn.gameObject.SetActive(true);
                        break;
                    case "BoardButton":
                        btn.gameObject.SetActive(false);
                        break;
                    case "AdministrationButton":
                        btn.gameObject.SetActive(false);
                        break;
                    case "AllianceInfoButton":
                        btn.gameObject.SetActive(false);
                        break;
                }
            }            
        }
    }

    private void ChangeButton(int btnNum)
    {
        for(int i = 0; i < menuButtonList.Length; ++i)
        {
            // Only active buttons get a sprite. currentBtnIdx moves only when the target button is
            // active, so selecting a hidden tab keeps the previous index.
            if (i == btnNum)
            {
                if (menuButtonList[i].gameObject.activeSelf == true)
                {
                    menuButtonList[i].sprite = enableButtonImg;
                    currentBtnIdx = i;
                }
            }
            else
            {
                if(menuButtonList[i].gameObject.activeSelf == true)
                {
                    menuButtonList[i].sprite = disableButtonImg;
                }
            }
        }
    }

    // 길드 메뉴 인스턴스화 후 이용 
    private void ChangeMenu(AllianceMenuKind_E kind)
    {
        // Each case loads and parents its prefab on first use or re-enables the existing instance,
        // then disables the other four sub-menus. Popups are handled separately.
        switch (kind)
        {
            case AllianceMenuKind_E.AllianceList:                
                if (allianceListMenu == null)
                {
                    GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/AllianceListMenu") as GameObject;
                    GameObject obj = Instantiate(prefab) as GameObject;
                    allianceListMenu = obj.GetComponent<AllianceListMenu>();
                    // Scale and position are reset after reparenting, so the instance sits at the
                    // parent's origin at unit scale.
                    allianceListMenu.transform.SetParent(gameObject.transform);
                    allianceListMenu.transform.localScale = Vector3.one;
                    allianceListMenu.transform.localPosition = Vector3.zero;
                }
                else
                    allianceListMenu.gameObject.SetActive(true);
                
                // The list, create and board tabs are refreshed through SettingMenu on every
                // switch; the info and admin tabs are only shown.
                allianceListMenu.SettingMenu();

                if (createAlliaceMenu != null)
                    createAlliaceMenu.gameObject.SetActive(false);
                if (allianceInfoMenu != null)
                    allianceInfoMenu.gameObject.SetActive(false);
                if (boardMenu != null)
                    boardMenu.gameObject.SetActive(false);
                if (adminMenu != null)
                    adminMenu.gameObject.SetActive(false);
                break;

            case AllianceMenuKind_E.AllianceInfo:
                if (allianceInfoMenu == null)
                {
                    GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/AllianceInfoMenu") as GameObject;
                    GameObject obj = Instantiate(prefab) as GameObject;
                    allianceInfoMenu = obj.GetComponent<AllianceInfoMenu>();
                    allianceInfoMenu.transform.SetParent(gameObject.transform);
                    allianceInfoMenu.transform.localScale = Vector3.one;
                    allianceInfoMenu.transform.localPosition = Vector3.zero;

                    // Moves the notice overlay to the end of the sibling order, so it draws above
                    // the newly added sub-menu.
                    notiObj.transform.SetAsLastSibling();
                }
                else
                    allianceInfoMenu.gameObject.SetActive(true);
                
                if (allianceListMenu != null)
                    allianceListMenu.gameObject.SetActive(false);
                if (createAlliaceMenu != null)
                    createAlliaceMenu.gameObject.SetActive(false);
                if (boardMenu != null)
                    boardMenu.gameObject.SetActive(false);
                if (adminMenu != null)
                    adminMenu.gameObject.SetActive(false);
                break;

            case AllianceMenuKind_E.CreateAlliance:
                if (createAlliaceMenu == null)
                {
                    GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/CreateAllianceMenu") as GameObject;
                    GameObject obj = Instantiate(prefab) as GameObject;
                    createAlliaceMenu = obj.GetComponent<CreateAllianceMenu>();
                    createAlliaceMenu.transform.SetParent(gameObject.transform);
                    createAlliaceMenu.transform.localScale = Vector3.one;
                    createAlliaceMenu.transform.localPosition = Vector3.zero;
                }
                else
                    createAlliaceMenu.gameObject.SetActive(true);
                
                createAlliaceMenu.SettingMenu();

                if (allianceListMenu != null)
                    allianceListMenu.gameObject.SetActive(false);
                if (allianceInfoMenu != null)
                    allianceInfoMenu.gameObject.SetActive(false);
                if (boardMenu != null)
                    boardMenu.gameObject.SetActive(false);
                if (adminMenu != null)
                    adminMenu.gameObject.SetActive(false);
                break;

            case AllianceMenuKind_E.Board:
                if (boardMenu == null)
                {
                    GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/GuildBoardMenu") as GameObject;
                    GameObject obj = Instantiate(prefab) as GameObject;
                    boardMenu = obj.GetComponent<GuildBoardMenu>();
                    boardMenu.transform.SetParent(gameObject.transform);
                    boardMenu.transform.localScale = Vector3.one;
                    boardMenu.transform.localPosition = Vector3.zero;

                    notiObj.transform.SetAsLastSibling();
                }
                else
                    boardMenu.gameObject.SetActive(true);

                boardMenu.SettingMenu();
                
                if (allianceListMenu != null)
                    allianceListMenu.gameObject.SetActive(false);
                if (createAlliaceMenu != null)
                    createAlliaceMenu.gameObject.SetActive(false);
                if (allianceInfoMenu != null)
                    allianceInfoMenu.gameObject.SetActive(false);                
                if (adminMenu != null)
                    adminMenu.gameObject.SetActive(false);
                break;

            case AllianceMenuKind_E.Admin:
                if (adminMenu == null)
                {
                    GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/AllianceAdministrationMenu") as GameObject;
                    GameObject obj = Instantiate(prefab) as GameObject;
                    adminMenu = obj.GetComponent<AllianceAdministrationMenu>();
                    adminMenu.transform.SetParent(gameObject.transform);
                    adminMenu.transform.localScale = Vector3.one;
                    adminMenu.transform.localPosition = Vector3.zero;

                    notiObj.transform.SetAsLastSibling();
                }
                else
                    adminMenu.gameObject.SetActive(true);
                
                if (allianceListMenu != null)
                    allianceListMenu.gameObject.SetActive(false);
                if (createAlliaceMenu != null)
                    createAlliaceMenu.gameObject.SetActive(false);
                if (allianceInfoMenu != null)
                    allianceInfoMenu.gameObject.SetActive(false);
                if (boardMenu != null)
                    boardMenu.gameObject.SetActive(false);
                break;
        }
    }

    public void ShowDiningPopup()
    {
        // Converts the time left until the guild's MeetingTime into seconds. For example, 90
        // seconds is 900,000,000 ticks, and 900,000,000 / 10,000,000 = 90. Zero or less shows a
        // notice and opens nothing.
        float time = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime).Ticks / (float)TimeSpan.TicksPerSecond;
        if (time <= 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4213));
            return;
        }

         if (diningPopup == null)
         {
            GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/DinnerMenu") as GameObject;
            GameObject obj = Instantiate(prefab) as GameObject;
            diningPopup = obj.GetComponent<DinnerMenu>();
            diningPopup.transform.SetParent(gameObject.transform);
            diningPopup.transform.localScale = Vector3.one;
            diningPopup.transform.localPosition = Vector3.zero;
         }
         else
            diningPopup.gameObject.SetActive(true);

        diningPopup.SettingMenu();
        // The dining popup takes the place of the info menu, and HideDiningPopup restores it.
        allianceInfoMenu.gameObject.SetActive(false);
    }

    public void HideDiningPopup()
    {
        allianceInfoMenu.gameObject.SetActive(true);
        diningPopup.gameObject.SetActive(false);
    }

    public void ShowManaSpringPopup()
    {
        if(manaSpringPopup == null)
        {
            GameObject prefab = BundleResources.Load("Prefabs/UI/Menu/ManaSpringMenu") as GameObject;
            GameObject obj = Instantiate(prefab) as GameObject;
            manaSpringPopup = obj.GetComponent<ManaSpringMenu>();
            manaSpringPopup.transform.SetParent(gameObject.transform);
            manaSpringPopup.transform.localScale = Vector3.one;
            manaSpringPopup.transform.localPosition = Vector3.zero;
        }
        else
            manaSpringPopup.gameObject.SetActive(true);

        manaSpringPopup.SettingMenu();
        // Same swap as dining: the info menu is hidden while the mana spring popup is up.
        allianceInfoMenu.gameObject.SetActive(false);
    }

    public void HideManaSpringPopup()
    {
        allianceInfoMenu.gameObject.SetActive(true);
        manaSpringPopup.gameObject.SetActive(false);
    }

    public void ClickMarkShowAllianceInfoPopup(int cellIdx)
    {
        // The list is hidden while another guild's details are shown. cellIdx is a position in the
        // recommended scroller.
        allianceListMenu.gameObject.SetActive(false);

        if (allianceInfoPopup == null)
        {
            GameObject prefab = BundleResources.Load("Prefabs/UI/Popup/AllianceInfoPopup") as GameObject;
            GameObject obj = Instantiate(prefab) as GameObject;
            allianceInfoPopup = obj.GetComponent<AllianceInfoPopup>();
            allianceInfoPopup.transform.SetParent(gameObject.transform);
            allianceInfoPopup.transform.localScale = Vector3.one;
            allianceInfoPopup.transform.localPosition = Vector3.zero;
            notiObj.transform.SetAsLastSibling();
        }
        else
            allianceInfoPopup.gameObject.SetActive(true);

        Guild guild = allianceListMenu.GetRecomAllianceInfo(cellIdx);
        allianceInfoPopup.SettingPopup(guild);
    }

    public void HideAllianceInfoPopup(bool bShowList = true)
    {
        allianceInfoPopup.gameObject.SetActive(false);
        // bShowList defaults to true, which brings the list back; tab switching passes false and
        // lets ChangeMenu decide.
        allianceListMenu.gameObject.SetActive(bShowList);
    }

    public void AllHidePopup()
    {
        // A popup may not have been created yet, so each one is checked before it is hidden.
        if(manaSpringPopup != null)
            manaSpringPopup.gameObject.SetActive(false);

        if(diningPopup != null)
            diningPopup.gameObject.SetActive(false);

        if(allianceInfoPopup != null)
            allianceInfoPopup.gameObject.SetActive(false);
    }

    // 공지사항 켜기/끄기
    public void SettingNoti(GuildNotiKind_E kind)
    {
        // None hides the notice overlay. Show displays it without the edit button, and ModifiShow
        // displays it with the edit button.
        switch(kind)
        {
            case GuildNotiKind_E.None:
                notiObj.SetActive(false);
                break;
            case GuildNotiKind_E.Show:
                notiObj.SetActive(true);
                notiBtn.SetActive(false);
                break;
            case GuildNotiKind_E.ModifiShow:
                notiObj.SetActive(true);
                notiBtn.SetActive(true);
                break;
        }
    }

	public void ClickNotiBtn()
	{
        // On a device, the live field is filled and focused; in the editor, a separate field is
        // shown and filled. Both start from the cached guild's notice.
        if (Application.isEditor == false)
        {
            liveNotiInputField.text = myGuildRecv.Notice;
            liveNotiInputField.Select();
        }
        else
        {
            notiInputField.gameObject.SetActive(true);
            notiInputField.text = myGuildRecv.Notice;
        }
	}

	// 공지사항 변경
	public void EndNotiText(bool bLive)
	{
		// bLive chooses which field the new text comes from, and the text is trimmed before any
		// check.
		string guildNoticeName = bLive ? liveNotiInputField.text.Trim() : notiInputField.text.Trim();
		// Text equal to the displayed notice counts as no change: nothing is sent, and the editor
		// field is closed.
		if (guildNoticeName == notiText.text)
		{
			if(bLive == false)
				notiInputField.gameObject.SetActive(false);
			return;		
		}

		// More than 30 characters after trimming shows a notice and leaves the field open; exactly
		// 30 passes.
		if(guildNoticeName.Length > 30)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4197));
			return;
		}

		if ( NetworkMgr.IsConnected() == true)
		{
			// The text goes through the slang filter before it is sent, so the stored notice may
			// differ from what was typed.
			guildNoticeName = EpicTales.s_Instance.slang.filter(guildNoticeName);
			StartCoroutine(GuildMgr.s_Instance.updateGuildNoticeOPR(myGuildRecv.GId, guildNoticeName, updateNoticeDelegate));

			// The editor field closes only once a request has been sent; without a connection it
			// stays open.
			if(bLive == false)
				notiInputField.gameObject.SetActive(false);
		}
	}

    public void SetNotiText(string noti)
    {
        notiText.text = noti;
    }

    private void updateNoticeDelegate(sbyte returnCode, Guild myGuild) 
    {
        // error check
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            DBG.Log("[updateNotice] Success! ");

            // The reply replaces the whole cached guild, not just its notice, and a positive GId
            // records the player's guild id and name again.
            myGuildRecv = myGuild;
            if (myGuild != null && myGuild.GId > 0)
            {
                EpicTales.s_Instance.myGuildId = myGuild.GId;
                EpicTales.s_Instance.myGuildName = myGuild.GName;
            }

            // Displays the notice from the reply rather than the typed text, then announces it in
            // guild chat.
            SetNotiText(myGuild.Notice);
            EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Guild, eNoticeType.GuildNotice, eSummonType.Special, true, 0, 0, myGuild.Notice);
        }
        else
        {
            DBG.Log("[updateNotice] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }
}
