/*
 * Runs the party-formation popup that opens before a stage. For the current stage type it loads
 * the stored party into the shared hero array and lays out the title, enemy tabs, counters and
 * buttons; the player can then edit the party, save it and start the battle. SettingPopup is the
 * entry point. After loading, it copies the hero array into tempHeroVNumList so SetStageParty can
 * later tell whether anything changed, and then either send the party to the server or apply it
 * locally when offline. ShowHeroSelectPanel and HideHeroSelectPanel switch between the hero picker
 * and the stage layout. Arena defence editing (stage type None with the arena menu open) takes its
 * own path through DoComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine.UI;


//NineUnitSelectPopup
public class NineUnitSelectPopup : UIPopup
{
    /// <summary>
    /// Moved and shown or hidden in SetStageTitleText; Adventure uses a different x position than
    /// the other stage types, and stage type None hides it.
    /// </summary>
    public LocalizedText stageTitleText;
    /// <summary>
    /// The three state-text methods toggle these together: either stateText or the remaining-count
    /// pair (remainText with remainCntBG/remainCntText) is visible, or neither for GoldenIslands.
    /// </summary>
    public LocalizedText stateText;
    public LocalizedText remainText;
    public Image remainCntBG;
    public Text remainCntText;

    /// <summary>
    /// Shown again after setup and whenever the hero panel closes. Its x is set to
    /// fiveEnemyPartyChangeInfoTextPosX for Adventure and Dungeon and to 0 for HeroStory, Arena and
    /// GoldenIslands.
    /// </summary>
    public GameObject partyChangeInfoObj;

    /// <summary>
    /// userTabs are the party slots. The default-selection searches in SettingPopup walk them in a
    /// 3-column grid order rather than by index.
    /// </summary>
    public NineUnitUserTabManager userTabManager;
    public NineUnitEnemyTabManager enemyTabManager;
    public NineUnitHeroSelectPanel heroSelectPanel;
    /// <summary>
    /// Layout containers that SwitchStageTypeTrans turns on or off per stage type, and all off
    /// while the hero select panel is open.
    /// </summary>
    public Transform commonTrans;
    public Transform hsJoinInfoTrans;

    public Transform adventrueDedcatedTrans;

    public Transform nineEnemyTrans;
    /// <summary>
    /// Enemy list used by Adventure, Dungeon and GoldenIslands; enemyTabManager is filled instead
    /// for HeroStory and Arena through SettingEnemyTab.
    /// </summary>
    public NineUnitEnemyTabManager fiveEnemyTabManager;

    public GameObject partySkillBtn;
    public PartySkillInfoPopup partySkillInfoPopup;

    /// <summary>
    /// One image per saved party slot. RefreshPartySlotBtn gives the image whose index equals
    /// currentSlotNum the enabled sprite. SettingPopup shows them for Adventure and Dungeon and
    /// hides them for GoldenIslands.
    /// </summary>
    public Image[] partySlotBtnImageList;

    /// <summary>
    /// ClickStartBattle picks one of these by stage type and calls AdmissionBattle on it.
    /// </summary>
    public BattleStartButton fiveBattleStartBtn;
    public BattleStartButton nineBattleStartBtn;
    public BattleStartButton abyssBattleStartBtn;
    public BattleStartButton goldIslandStartBtn;

    /// <summary>
    /// Shown only for Adventure stages; SettingAdventureElse picks their sprites from battle type
    /// and ClearStar.
    /// </summary>
    public Image stageMark;
    public Image stageCelarStar;

    /// <summary>
    /// Shows the inventory count of item 60700, the same item ClickAutoBattleBtn requires at least
    /// one of.
    /// </summary>
    public Text autoBattleTicketText;
    public Text repeatBattleText;
	/// <summary>
	/// This class shows it only in the Adventure elite case (battle type 1) once ChallengeCount has
	/// reached RepeatCnt. Every other state hides it.
	/// </summary>
	public ButtonSound	adventureResetBtn;

	/// <summary>
	/// Shown in Adventure when battle type is 0 or 1, and left as is for other types.
	/// </summary>
	public GameObject autoBattleBtn;
	public GameObject autoBattleInfo;

    /// <summary>
    /// Stage arrows for Adventure only. SettingAdventureElse turns them on, and SetActiveArrowBtns
    /// may then turn them off again.
    /// </summary>
    public ButtonSound prevBtn;
    public ButtonSound nextBtn;

    /// <summary>
    /// Child popups. If not assigned in the inspector, they stay null until first opened, when they
    /// are loaded from bundle prefabs and parented under this popup. HidePopup closes whichever is
    /// open, one per call.
    /// </summary>
    public ChargeEnterCntPopup chargeEnterPopup;
    public NineUnitSelectChoosePopup nineUnitChoosePopup;
    public BuyAutoBattleTicketPopup buyAutoBattleTicketPopup;
    public RepeatSetPopup repeatSetPopup;
    public NineUnitSupporterSelectPopup supporterSelectPopup;

    /// <summary>
    /// Filled by SetHSJoinInfoText as "&lt;label&gt; joined/capacity".
    /// </summary>
    public LocalizedText hsJoinInfoText;
    public NineUnitGoldIslandInfo goldIslandInfo;

    /// <summary>
    /// Created once by SetTooltip and reused; InitTooltip runs on every SettingPopup call.
    /// </summary>
    private SubInfoTooltip toolTip;

    /// <summary>
    /// Party capacity shown in the join counter: 6 for every stage type except Abyss, which uses 9.
    /// </summary>
    [HideInInspector]
    public int settingCharNum;
    /// <summary>
    /// Minimum non-empty slot count required before an arena defence party is accepted: 6 for arena
    /// defence, 3 for GoldenIslands, 1 otherwise.
    /// </summary>
    [HideInInspector]
    public int settingMinCharNum;

    /// <summary>
    /// Saved party slot being edited. It is reset to 0 on each SettingPopup, then loaded from
    /// PlayerPrefs for Adventure and Dungeon, and sent as party.Slot when the party is saved.
    /// </summary>
    [HideInInspector]
    public byte currentSlotNum;
    /// <summary>
    /// Set through SetNeedMaterialCount; HidePopup clears it to 0 when the popup itself closes.
    /// </summary>
    [HideInInspector]
    public int needMaterialCount; // 자동전투 중복 구매 가능시 사용할 개수

    /// <summary>
    /// Copy of m_heroVnum taken after each load, slot switch or successful save. SetStageParty
    /// compares it index by index with the live array to decide whether to save.
    /// </summary>
    private List<int> tempHeroVNumList = new List<int>();

    /// <summary>
    /// Sprites for the Adventure stage mark and clear rating; SettingAdventureElse chooses among
    /// them.
    /// </summary>
    public Sprite superioritySprite;
    public Sprite inferioritySprite;
    public Sprite lowStarSprite;
    public Sprite midStarSprite;
    public Sprite highStarSprite;
    public Sprite lowMark;
    public Sprite midMark;
    public Sprite highMark;
    /// <summary>
    /// Enabled/disabled sprites applied by RefreshPartySlotBtn.
    /// </summary>
    public Sprite slotBtnEanble;
    public Sprite slotBtnDisable;

    /// <summary>
    /// Used when battle type is 2 or higher: heroMark for the mark, crowns instead of stars for the
    /// clear rating.
    /// </summary>
    public Sprite heroMark;
    public Sprite lowCrownSprite;
    public Sprite midCrownSprite;
    public Sprite highCrownSprite;

    /// <summary>
    /// Local x positions for the stage title; SetStageTitleText resets to commonStageTitleX and
    /// then moves it for Adventure.
    /// </summary>
    private float adventureStageTitleX = -468f;
    private float commonStageTitleX = -560f;

    /// <summary>
    /// x position of partyChangeInfoObj for the stage types that use fiveEnemyTabManager with party
    /// slots (Adventure and Dungeon).
    /// </summary>
    private float fiveEnemyPartyChangeInfoTextPosX = 99f;

    /// <summary>
    /// Seeds the saved party slot key with 0 for Adventure and Dungeon when it is absent, so later
    /// LoadValueInt calls read a stored value. Other stage types store no slot.
    /// </summary>
    private void Awake()
    {
        if ( EpicTales.s_Instance != null )
        {
            switch ( EpicTales.s_Instance.stageInfo.stageType )
            {
                case eStageType.Adventure:
                    if ( !PlayerPrefsMgr.HasKey( "AdventurePartySlotNum" ) )
                    {
                        PlayerPrefsMgr.SaveValue( "AdventurePartySlotNum", 0 );
                    }
                    break;
                case eStageType.Dungeon:
                    if ( !PlayerPrefsMgr.HasKey( "DungeonPartySlotNum" ) )
                    {
                        PlayerPrefsMgr.SaveValue( "DungeonPartySlotNum", 0 );
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole popup for EpicTales' current stageInfo. Callers include the stage arrows,
    /// which change stageInfo and call this again. Shared steps run first; then the switch loads
    /// the party for the stage type and records tempHeroVNumList, sets the slot limits and fills
    /// the tabs. State text and the party skill button come last because they read the loaded
    /// party.
    /// </summary>
    public void SettingPopup()
    {
        // Sorts the hero list before the user tabs are filled below.
        EpicTales.s_Instance.SetSortAdventureHeroBaseObjList();

        SetTooltip();

        SetStageTitleText();

        // Lays out the stage-type areas first; arena defence and Abyss then call
        // ShowHeroSelectPanel, which hides them again.
        SwitchStageTypeTrans( true );

        // Starts from slot 0; only Adventure and Dungeon replace it with their saved slot.
        currentSlotNum = 0;

        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            // Arena defence editing: the party is the stored defence line-up, not a stage party,
            // and the hero panel opens straight away.
            case eStageType.None:              //아레나 수비덱 세팅
                if ( ( int )EpicTales.s_Instance.stageInfo.stageType == 0 &&
                    UIManager.s_Instance.m_ArenaMenu &&
                    UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf )
                {
                    // Copies the defence line-up into the shared hero array, which all tab and
                    // save code reads.
                    for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
                    {
                        EpicTales.s_Instance.m_heroVnum[ i ] = EpicTales.s_Instance.m_ArenaDefenceCharVnum[ i ];
                    }

                    // Snapshot taken after the copy, so an unchanged defence line-up counts as
                    // unchanged.
                    tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                    settingMinCharNum = 6;
                    settingCharNum = 6;

                    SettingUserTab();

                    // First looks for a slot showing its alarm image and clicks it. If none is
                    // found, the second loop clicks the first slot that holds a hero.
                    bool isSelectHeroClick = false;
                    int i2 = 0;

                    // The slot index walks a 3x3 grid column by column. From 0 it adds 3 until it
                    // reaches 6 or more, then moves to (i2 % 3) + 1, so with nine tabs the visit
                    // order is 0,3,6,1,4,7,2,5,8.
                    for ( int c = 0; c < userTabManager.userTabs.Length; ++c )
                    {
                        if ( userTabManager.userTabs[ i2 ].charAlramImage.gameObject.activeSelf )
                        {
                            isSelectHeroClick = true;

                            userTabManager.userTabs[ i2 ].ClickUserTab();

                            break;
                        }

                        if ( i2 >= 6 )
                        {
                            i2 = ( i2 % 3 ) + 1;
                        }
                        else
                        {
                            i2 = i2 + 3;
                        }
                    }

                    // Fallback: same grid order, but the first slot with non-null myInfo is
                    // selected.
                    if ( !isSelectHeroClick )
                    {
                        i2 = 0;

                        for ( int c = 0; c < userTabManager.userTabs.Length; ++c )
                        {
                            if ( userTabManager.userTabs[ i2 ].myInfo != null )
                            {
                                userTabManager.userTabs[ i2 ].ClickUserTab();
                                break;
                            }

                            if ( i2 >= 6 )
                            {
                                i2 = ( i2 % 3 ) + 1;
                            }
                            else
                            {
                                i2 = i2 + 3;
                            }
                        }

                    }
                    // Opens the hero picker straight away for arena defence, hiding the stage
                    // areas.
                    ShowHeroSelectPanel();

                    // Ends this tutorial step once the defence editor has been reached.
                    if ( EpicTales.IsTutorial( ( int )TUTO_STEP.ARENA_DEFENSE_SELECT ) )
                    {
                        EpicTales.s_Instance.StartCoroutine( EpicTales.s_Instance.coEndTutorial( ( int )TUTO_STEP.ARENA_DEFENSE_SELECT ) );
                    }
                }
                break;
            case eStageType.Adventure:
                // Loads the slot saved by ClickPartySlotBtn or seeded by Awake. It is cast to byte
                // and used both for loading and for later saves.
                currentSlotNum = ( byte )PlayerPrefsMgr.LoadValueInt( "AdventurePartySlotNum", 0 );
                // Fills m_heroVnum with the party stored for this stage type and slot; the
                // snapshot below must come after this call.
                EpicTales.s_Instance.SetStageParty( ( byte )( int )EpicTales.s_Instance.stageInfo.stageType, currentSlotNum );
                SwitchPartySlotBtn( true );
                        RefreshPartySlotBtn();

                // Snapshot after loading, so SetStageParty sees no change until the player edits
                // the party.
                tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                settingMinCharNum = 1;
                settingCharNum = 6;

                SettingUserTab();

                // Adventure and Dungeon use the five-enemy tab list, which SwitchStageTypeTrans
                // has just made visible.
                fiveEnemyTabManager.SettingEnemyTabs();

                partyChangeInfoObj.SetActive( true );
                partyChangeInfoObj.transform.localPosition = new Vector3( fiveEnemyPartyChangeInfoTextPosX, partyChangeInfoObj.transform.localPosition.y, 0f );
                break;
            case eStageType.Dungeon:
                currentSlotNum = ( byte )PlayerPrefsMgr.LoadValueInt( "DungeonPartySlotNum", 0 );
                EpicTales.s_Instance.SetStageParty( ( byte )( int )EpicTales.s_Instance.stageInfo.stageType, currentSlotNum );
                SwitchPartySlotBtn( true );
                        RefreshPartySlotBtn();

                tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                settingMinCharNum = 1;
                settingCharNum = 6;

                SettingUserTab();

                fiveEnemyTabManager.SettingEnemyTabs();

                partyChangeInfoObj.SetActive( true );
                partyChangeInfoObj.transform.localPosition = new Vector3( fiveEnemyPartyChangeInfoTextPosX, partyChangeInfoObj.transform.localPosition.y, 0f );
                break;
            case eStageType.HeroStory:
                // HeroStory has no slot selection and always loads slot 0.
                EpicTales.s_Instance.SetStageParty(( byte )EpicTales.s_Instance.stageInfo.stageType , 0 );

                tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                // Runs after the snapshot. Any dead hero it removes makes the party differ from
                // tempHeroVNumList, so its SetStageParty call saves the reduced party.
                CheckHSDieHero();

                settingMinCharNum = 1;
                settingCharNum = 6;

                SettingUserTab();

                // HeroStory and Arena fill the nine-enemy tab list instead of fiveEnemyTabManager.
                SettingEnemyTab();

                partyChangeInfoObj.SetActive( true );
                partyChangeInfoObj.transform.localPosition = new Vector3( 0, partyChangeInfoObj.transform.localPosition.y, 0f );

                // Sets the "joined/capacity" counter for the freshly loaded party.
                SetHSJoinInfoText();
                break;
            case eStageType.Arena:
                EpicTales.s_Instance.SetStageParty( ( byte )EpicTales.s_Instance.stageInfo.stageType, 0 );

                tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                settingMinCharNum = 1;
                settingCharNum = 6;

                SettingUserTab();

                SettingEnemyTab();

                partyChangeInfoObj.SetActive( true );
                partyChangeInfoObj.transform.localPosition = new Vector3( 0, partyChangeInfoObj.transform.localPosition.y, 0f );

                SetHSJoinInfoText();
                break;
            case eStageType.GoldenIslands:          //서포터 넣는 파티 세팅
                {
                    // GoldenIslands has one party, so the slot buttons are hidden.
                    SwitchPartySlotBtn( false );
                    EpicTales.s_Instance.SetStageParty( ( byte )EpicTales.s_Instance.stageInfo.stageType, 0 );

                    tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                    // GoldenIslands needs at least 3 slots filled, the largest minimum outside
                    // arena defence.
                    settingMinCharNum = 3;
                    settingCharNum = 6;

                    SettingUserTab();

                    fiveEnemyTabManager.SettingEnemyTabs();

                    partyChangeInfoObj.SetActive( true );
                    partyChangeInfoObj.transform.localPosition = new Vector3( 0, partyChangeInfoObj.transform.localPosition.y, 0f );


                    // Fills the supporter area that SwitchStageTypeTrans activated for
                    // GoldenIslands.
                    goldIslandInfo.SettingInfo();
                }
                break;
            case eStageType.Abyss:
                EpicTales.s_Instance.SetStageParty( ( byte )EpicTales.s_Instance.stageInfo.stageType, 0 );

                tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

                settingMinCharNum = 1;
                // Abyss is the only stage type with nine party places; the join counter shows n/9.
                settingCharNum = 9;

                SettingUserTab();

                bool isSelectHeroClick2 = false;
                int i3 = 0;

                // Same two-step default selection as arena defence: first a slot with its alarm
                // image active, then the first slot holding a hero, both in grid order
                // 0,3,6,1,4,7,2,5,8.
                for ( int i = 0; i < userTabManager.userTabs.Length; ++i )
                {
                    if ( userTabManager.userTabs[ i3 ].charAlramImage.gameObject.activeSelf )
                    {
                        isSelectHeroClick2 = true;

                        userTabManager.userTabs[ i3 ].ClickUserTab();

                        break;
                    }

                    if ( i3 >= 6 )
                    {
                        i3 = ( i3 % 3 ) + 1;
                    }
                    else
                    {
                        i3 = i3 + 3;
                    }
                }

                if ( !isSelectHeroClick2 )
                {
                    i3 = 0;

                    for ( int i = 0; i < userTabManager.userTabs.Length; ++i )
                    {
                        if ( userTabManager.userTabs[ i3 ].myInfo != null )
                        {
                            userTabManager.userTabs[ i3 ].ClickUserTab();
                            break;
                        }

                        if ( i3 >= 6 )
                        {
                            i3 = ( i3 % 3 ) + 1;
                        }
                        else
                        {
                            i3 = i3 + 3;
                        }
                    }

                }

                // Abyss opens directly into the hero picker.
                ShowHeroSelectPanel();
                break;
        }

        // Adventure-only stage mark, rating, arrows and auto-battle counters; for other stage
        // types it hides them.
        SettingAdventureElse();

        // Sets the state text for the closed-panel layout. ShowHeroSelectPanel has already set the
        // open-panel text for Abyss and arena defence, so this call replaces it.
        HSPHideSelectStageStateText();

        // Checks the party loaded above to decide whether the party skill button is shown.
        SetPartySkillBtn();
    }

    /// <summary>
    /// Looks up the table data of the current stage by map and stage index. It returns null for
    /// HeroStory, Arena, None and any other type not listed, so callers must only use it for
    /// Adventure, Dungeon, Abyss or GoldenIslands.
    /// </summary>
    private StageElement GetStageInfo()
    {
        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.Adventure:
                return EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx );

            case eStageType.Dungeon:
                return EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx );

            case eStageType.Abyss:
                return EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx );

            case eStageType.GoldenIslands:
                // GoldenIslands keeps one stage element per map entry instead of looking one up by
                // stage index.
                return EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].stageElement;

            default:
                return null;
        }
    }

    /// <summary>
    /// Instantiates the shared item-info prefab the first time, parents it under this popup at unit
    /// scale, and keeps it in toolTip for reuse.
    /// </summary>
    private void SetTooltip()
    {
        if ( toolTip == null )
        {
            GameObject ObjItemInfo = EpicTales.s_Instance.ItemInfo;
            GameObject go = Instantiate( ObjItemInfo, Vector3.zero, Quaternion.identity ) as GameObject;
            toolTip = go.GetComponent<SubInfoTooltip>();
            toolTip.transform.SetParent( this.transform );
            toolTip.transform.localScale = Vector3.one;
        }

        toolTip.InitTooltip();
    }

    /// <summary>
    /// A positive repeat count is formatted into text 4239, for example 5 repeats fills the
    /// placeholder with 5; zero or a negative value shows the fixed text 4241.
    /// </summary>
    public void SetRepeatText()
    {
        if ( EpicTales.s_Instance.m_iRepeatCnt > 0 )
        {
            repeatBattleText.text = string.Format( Translation.GetStr( 4239 ), EpicTales.s_Instance.m_iRepeatCnt );
        }
        else
        {
            repeatBattleText.text = Translation.GetStr( 4241 );
        }
    }

    /// <summary>
    /// Shows the party skill button when at least one hero in the current party has m_iUpgrade of 4
    /// or more; an empty party hides it.
    /// </summary>
    public void SetPartySkillBtn()
    {
        bool isActivePartySkill = false;

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            int checkVNum = EpicTales.s_Instance.m_heroVnum[ i ];

            // 0 marks an empty slot and has no baseObjDic entry to read.
            if ( checkVNum == 0 )
            {
                continue;
            }


            // Stops at the first qualifying hero, since one is enough to show the button.
            if ( EpicTales.s_Instance.baseObjDic[ checkVNum ].m_iUpgrade >= 4 )
            {
                isActivePartySkill = true;
                break;
            }
        }

        partySkillBtn.SetActive( isActivePartySkill );
    }

    /// <summary>
    /// Shows or hides every party slot button together.
    /// </summary>
    private void SwitchPartySlotBtn( bool flag )
    {
        for ( int i = 0; i < partySlotBtnImageList.Length; ++i )
        {
            partySlotBtnImageList[ i ].gameObject.SetActive( flag );
        }
    }

    /// <summary>
    /// Clears both the planned and the running repeat counts on EpicTales, then refreshes the label
    /// so it shows text 4241.
    /// </summary>
    private void ResetRepeatBattle()
    {
        EpicTales.s_Instance.m_iRepeatCnt = 0;
        EpicTales.s_Instance.m_iNowRepeatCnt = 0;

        SetRepeatText();
    }

    /// <summary>
    /// Sets the title text and position for the stage type. Position and visibility are reset first
    /// because the same object is reused when the stage changes.
    /// </summary>
    void SetStageTitleText()
    {
        stageTitleText.gameObject.SetActive( true );
        stageTitleText.transform.localPosition = new Vector3( commonStageTitleX, stageTitleText.transform.localPosition.y, 0f );

        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.None:
                stageTitleText.gameObject.SetActive( false );
                break;
            case eStageType.Adventure:
                stageTitleText.transform.localPosition = new Vector3( adventureStageTitleX, stageTitleText.transform.localPosition.y, 0f );
                stageTitleText.text = Translation.GetStr( EpicTales.s_Instance.stageInfo.stageNameID );
                break;
            case eStageType.HeroStory:
                StageElement heroStoryStageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].GetStageElement( EpicTales.s_Instance.stageInfo.iStageNum );

                // A positive GroupNo ties the stage to an arena story partner, whose name is
                // appended. A GroupNo of 0 or less shows the stage number alone. The stage
                // number is shown modulo 400100, so 400103 displays as 3.
                if ( heroStoryStageElement.GroupNo > 0 )
                {
                    for ( int i = 0; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; ++i )
                    {
                        // If GroupNo is positive but no partner Id matches it, the title text is
                        // left unchanged.
                        if ( EpicTales.s_Instance.m_ArenaStoryPartner[ i ].Id == heroStoryStageElement.GroupNo )
                        {
                            stageTitleText.text = string.Format( "{0}{1} ({2})", Translation.GetStr( 10214 ), ( EpicTales.s_Instance.stageInfo.iStageNum % 400100 ), EpicTales.s_Instance.m_ArenaStoryPartner[ i ].PlayerName );
                            break;
                        }
                    }
                }
                else if ( heroStoryStageElement.GroupNo <= 0 )
                {
                    stageTitleText.text = string.Format( "{0}{1}", Translation.GetStr( 10214 ),( EpicTales.s_Instance.stageInfo.iStageNum % 400100 ) );
                }
                break;
            case eStageType.Arena:
                stageTitleText.text = EpicTales.s_Instance.stageInfo.stageName;
                break;
            case eStageType.Abyss:
                // Abyss stage numbers are shown modulo 60010000, so 60010005 is formatted into
                // text 4179 as 5.
                stageTitleText.text = string.Format( Translation.GetStr( 4179 ), ( EpicTales.s_Instance.stageInfo.iStageNum % 60010000 ) );
                break;
            case eStageType.GoldenIslands:
                stageTitleText.text = Translation.GetStr( 4289 );
                break;
            // Dungeon and any other type use the stage's name id.
            default:
                stageTitleText.text = Translation.GetStr( EpicTales.s_Instance.stageInfo.stageNameID );
                break;
        }
    }

    /// <summary>
    /// For Adventure stages, sets the stage mark, clear rating, arrow buttons, ticket count and
    /// repeat label. For every other stage type, it hides the mark, rating and arrows.
    /// </summary>
    void SettingAdventureElse()
    {
        if ( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure )
        {
            stageMark.gameObject.SetActive( true );

            switch ( EpicTales.s_Instance.stageInfo.iBattleType )
            {
                case 0:         //일반. 3의 배수 단위로 0이하가되는 배수는 아직까지 없으므로 빨간마크 빼둠
                    // Position in the map is iStageIdx % (iMapIdx * 100) - 1. With map 3 and stage
                    // index 305 that gives 4; if the map has 5 stage elements, 4 equals Count - 1
                    // and the last stage gets highMark.
                    if ( ((EpicTales.s_Instance.stageInfo.iStageIdx % ( EpicTales.s_Instance.stageInfo.iMapIdx *100 )) - 1) == (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].stageElement.Count -1) )
                    {
                        stageMark.sprite = highMark;
                    }
                    else if ( (( EpicTales.s_Instance.stageInfo.iStageIdx % ( EpicTales.s_Instance.stageInfo.iMapIdx * 100 ) ) - 1) % 3 == 2 )
                    {
                        // Otherwise every position p with p % 3 == 2 gets midMark; stage index 303
                        // on map 3 gives p = 2. Positions such as 4 (p % 3 == 1) fall through to
                        // lowMark.
                        stageMark.sprite = midMark;
                    }
                    else
                    {
                        stageMark.sprite = lowMark;
                    }
                    break;
                case 1:         //엘리트
                    stageMark.sprite = highMark;
                    break;
                case 2:         //히어로 스토리
                    stageMark.sprite = heroMark;
                    break;
            }

            stageCelarStar.gameObject.SetActive( true );

            // Battle type 2 and above shows crowns instead of stars.
            bool isHS = ( EpicTales.s_Instance.stageInfo.iBattleType >= 2 );

            // ClearStar 1 to 3 picks low, mid or high; any other value, including 0, hides the
            // rating.
            switch ( GetStageInfo().ClearStar )
            {
                case 1:
                    stageCelarStar.sprite = isHS ? lowCrownSprite : lowStarSprite;
                    break;
                case 2:
                    stageCelarStar.sprite = isHS ? midCrownSprite : midStarSprite;
                    break;
                case 3:
                    stageCelarStar.sprite = isHS ? highCrownSprite : highStarSprite;
                    break;
                default:
                    stageCelarStar.gameObject.SetActive( false );
                    break;
            }

            // Both arrows are shown first; SetActiveArrowBtns then hides those that are not
            // allowed.
            nextBtn.gameObject.SetActive( true );
            prevBtn.gameObject.SetActive( true );

            SetActiveArrowBtns();

            RefreshAutoBattleTicketText();

            SetRepeatText();
        }
        else
        {
            stageCelarStar.gameObject.SetActive( false );
            stageMark.gameObject.SetActive( false );
            nextBtn.gameObject.SetActive( false );
            prevBtn.gameObject.SetActive( false );
        }
    }

    public void RefreshAutoBattleTicketText()
    {
        // "n0" formats the count with group separators and no decimals, so 1234 shows as "1,234"
        // under a culture that uses commas.
        autoBattleTicketText.text = EpicTales.s_Instance.GetInvenItemCount( 60700 ).ToString( "n0" );
    }

    /// <summary>
    /// Counts non-empty slots in the live hero array against settingCharNum. For example, four
    /// heroes in Abyss show "&lt;text 10109&gt; 4/9".
    /// </summary>
    public void SetHSJoinInfoText()
    {
        int joinCnt = 0;

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] != 0 )
            {
                ++joinCnt;
            }
        }

        hsJoinInfoText.text = string.Format( "{0} {1}/{2}", Translation.GetStr( 10109 ), joinCnt, settingCharNum );
    }

    /// <summary>
    /// State text while the hero select panel is open. Every listed case hides the reset button and
    /// remaining count; only the text id differs, and GoldenIslands hides the text too.
    /// </summary>
    void HSPShowStageStateText()
    {
        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.None:
                if ( UIManager.s_Instance.m_ArenaMenu &&
                    UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf )
                {
                    adventureResetBtn.gameObject.SetActive( false );
                    stateText.gameObject.SetActive( true );
                    remainText.gameObject.SetActive( false );
                    remainCntBG.gameObject.SetActive( false );
                    stateText.text = Translation.GetStr( 4043 );
                }
                break;
            case eStageType.Arena:
                adventureResetBtn.gameObject.SetActive( false );
                stateText.gameObject.SetActive( true );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );

                stateText.text = Translation.GetStr( 4043 );
                break;
            case eStageType.Adventure:
            case eStageType.Dungeon:
            case eStageType.HeroStory:
                adventureResetBtn.gameObject.SetActive( false );
                stateText.gameObject.SetActive( true );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );
                stateText.text = Translation.GetStr( 10118 );
                break;
            case eStageType.Abyss:
                adventureResetBtn.gameObject.SetActive( false );
                stateText.gameObject.SetActive( true );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );

                stateText.text = Translation.GetStr( 4044 );
                break;
            case eStageType.GoldenIslands:
                adventureResetBtn.gameObject.SetActive( false );
                stateText.gameObject.SetActive( false );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// State text for the closed-panel layout, called after setup, after the panel closes and after
    /// stage arrows.
    /// </summary>
    public void HSPHideSelectStageStateText()
    {
        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.None:
                if ( UIManager.s_Instance.m_ArenaMenu &&
                    UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf )
                {
                    adventureResetBtn.gameObject.SetActive( false );
                    stateText.gameObject.SetActive( true );
                    remainText.gameObject.SetActive( false );
                    remainCntBG.gameObject.SetActive( false );

                    stateText.text = Translation.GetStr( 4043 );
                }
                break;
            case eStageType.Adventure:
                // Battle type 1 Adventure stages have a limited challenge count; the other
                // Adventure battle types show text 10117 instead.
                if ( EpicTales.s_Instance.stageInfo.iBattleType == 1 )
                {
                    // When every challenge is used, the reset button replaces the remaining count.
                    if ( GetStageInfo().ChallengeCount >= GetStageInfo().RepeatCnt )
                    {
                        adventureResetBtn.gameObject.SetActive( true );

                        stateText.gameObject.SetActive( false );
                        remainText.gameObject.SetActive( false );
                        remainCntBG.gameObject.SetActive( false );
                    }
                    else
                    {
                        adventureResetBtn.gameObject.SetActive( false );

                        stateText.gameObject.SetActive( false );
                        remainText.gameObject.SetActive( true );
                        remainCntBG.gameObject.SetActive( true );
                        // Shows remaining/total: with RepeatCnt 3 and ChallengeCount 1 this reads
                        // "2/3".
                        remainCntText.text = string.Format( "{0}/{1}", GetStageInfo().RepeatCnt - GetStageInfo().ChallengeCount, GetStageInfo().RepeatCnt );
                    }
                }
                else
                {
                    adventureResetBtn.gameObject.SetActive( false );

                    stateText.gameObject.SetActive( true );
                    remainText.gameObject.SetActive( false );
                    remainCntBG.gameObject.SetActive( false );
                    stateText.text = Translation.GetStr( 10117 );
                }
                break;
            case eStageType.Dungeon:
                adventureResetBtn.gameObject.SetActive( false );

                stateText.gameObject.SetActive( false );
                remainText.gameObject.SetActive( true );
                remainCntBG.gameObject.SetActive( true );
                // Dungeon entries are limited per map: remaining = maxCount - enterCount, shown as
                // for example "4/5" after one entry out of five.
                remainCntText.text = string.Format( "{0}/{1}", EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].maxCount - EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].enterCount,
                    EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].maxCount );
                break;
            case eStageType.Arena:
            case eStageType.HeroStory:
                adventureResetBtn.gameObject.SetActive( false );

                stateText.gameObject.SetActive( true );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );
                // Refreshes the join counter whenever the panel closes, since the party may have
                // changed.
                SetHSJoinInfoText();

                stateText.text = Translation.GetStr( 10117 );
                break;
            case eStageType.Abyss:
                adventureResetBtn.gameObject.SetActive( false );

                stateText.gameObject.SetActive( true );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );

                stateText.text = Translation.GetStr( 4044 );
                break;
            case eStageType.GoldenIslands:
                adventureResetBtn.gameObject.SetActive( false );
                stateText.gameObject.SetActive( false );
                remainText.gameObject.SetActive( false );
                remainCntBG.gameObject.SetActive( false );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// true lays out the areas for the current stage type; stage types not listed leave them
    /// unchanged. false hides all of them, including partyChangeInfoObj, so the hero select panel
    /// has the screen.
    /// </summary>
    void SwitchStageTypeTrans( bool flag )
    {
        if ( flag )
        {
            switch ( EpicTales.s_Instance.stageInfo.stageType )
            {
                case eStageType.Adventure:
                    commonTrans.gameObject.SetActive( false );
                    adventrueDedcatedTrans.gameObject.SetActive( true );
                    // Only battle types 0 and 1 offer auto battle.
                    autoBattleBtn.SetActive( EpicTales.s_Instance.stageInfo.iBattleType <= 1 );
                    autoBattleInfo.SetActive( EpicTales.s_Instance.stageInfo.iBattleType <= 1 );
                    nineEnemyTrans.gameObject.SetActive( false );
                    fiveEnemyTabManager.gameObject.SetActive( true );
                    hsJoinInfoTrans.gameObject.SetActive( false );
                    goldIslandInfo.gameObject.SetActive( false );
                    break;
                case eStageType.Dungeon:
                    commonTrans.gameObject.SetActive( false );
                    adventrueDedcatedTrans.gameObject.SetActive( false );
                    nineEnemyTrans.gameObject.SetActive( false );
                    fiveEnemyTabManager.gameObject.SetActive( true );
                    hsJoinInfoTrans.gameObject.SetActive( false );
                    goldIslandInfo.gameObject.SetActive( false );
                    break;
                case eStageType.HeroStory:
                    commonTrans.gameObject.SetActive( true );
                    adventrueDedcatedTrans.gameObject.SetActive( false );
                    nineEnemyTrans.gameObject.SetActive( true );
                    fiveEnemyTabManager.gameObject.SetActive( false );
                    hsJoinInfoTrans.gameObject.SetActive( true );
                    goldIslandInfo.gameObject.SetActive( false );
                    break;
                case eStageType.Arena:
                    commonTrans.gameObject.SetActive( true );
                    adventrueDedcatedTrans.gameObject.SetActive( false );
                    nineEnemyTrans.gameObject.SetActive( true );
                    fiveEnemyTabManager.gameObject.SetActive( false );
                    hsJoinInfoTrans.gameObject.SetActive( true );
                    goldIslandInfo.gameObject.SetActive( false );
                    break;
                case eStageType.Abyss:
                    commonTrans.gameObject.SetActive( true );
                    adventrueDedcatedTrans.gameObject.SetActive( false );
                    nineEnemyTrans.gameObject.SetActive( true );
                    fiveEnemyTabManager.gameObject.SetActive( false );
                    hsJoinInfoTrans.gameObject.SetActive( true );
                    goldIslandInfo.gameObject.SetActive( false );
                    break;
                case eStageType.GoldenIslands:
                    commonTrans.gameObject.SetActive( false );
                    adventrueDedcatedTrans.gameObject.SetActive( false );
                    nineEnemyTrans.gameObject.SetActive( false );
                    fiveEnemyTabManager.gameObject.SetActive( true );
                    hsJoinInfoTrans.gameObject.SetActive( false );
                    goldIslandInfo.gameObject.SetActive( true );
                    break;

                default:
                    break;
            }
        }
        else
        {
            // partyChangeInfoObj is hidden here but not re-shown by the true branch;
            // HideHeroSelectPanel and SettingPopup turn it back on themselves.
            commonTrans.gameObject.SetActive( false );
            adventrueDedcatedTrans.gameObject.SetActive( false );
            nineEnemyTrans.gameObject.SetActive( false );
            fiveEnemyTabManager.gameObject.SetActive( false );
            partyChangeInfoObj.SetActive( false );
            hsJoinInfoTrans.gameObject.SetActive( false );
            goldIslandInfo.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Refreshes all user tabs from the shared hero array; call it after m_heroVnum changes.
    /// </summary>
    public void SettingUserTab()
    {
        userTabManager.SettingUserTabs();
    }

    /// <summary>
    /// bTestEmpty fills the nine-enemy list with empty tabs instead of real enemies.
    /// </summary>
    private void SettingEnemyTab( bool bTestEmpty = false )
    {
        if ( bTestEmpty )
        {
            enemyTabManager.SettingAllEmpty();
        }
        else
        {
            enemyTabManager.SettingEnemyTabs();
        }
    }

    /// <summary>
    /// Back/close handler. If a child popup is open, it closes that one popup and returns, checking
    /// them in the order listed. Only when none is open does it clear auto-battle and repeat state,
    /// hide the hero panel, close this popup and reopen the popup for the menu recorded in
    /// m_BeforeMenu.
    /// </summary>
    public void HidePopup()
    {
        if ( chargeEnterPopup != null &&
            chargeEnterPopup.gameObject.activeSelf )
        {
            chargeEnterPopup.gameObject.SetActive( false );
            return;
        }

        if ( partySkillInfoPopup != null &&
            partySkillInfoPopup.gameObject.activeSelf )
        {
            partySkillInfoPopup.HidePopup();
            return;
        }

        if ( repeatSetPopup != null &&
            repeatSetPopup.gameObject.activeSelf )
        {
            repeatSetPopup.gameObject.SetActive( false );
            return;
        }

        if ( buyAutoBattleTicketPopup != null &&
            buyAutoBattleTicketPopup.gameObject.activeSelf )
        {
            buyAutoBattleTicketPopup.gameObject.SetActive( false );
            return;
        }

        if ( nineUnitChoosePopup != null &&
            nineUnitChoosePopup.gameObject.activeSelf )
        {
            nineUnitChoosePopup.gameObject.SetActive( false );
            return;
        }

        if ( supporterSelectPopup != null &&
            supporterSelectPopup.gameObject.activeSelf )
        {
            supporterSelectPopup.gameObject.SetActive( false );
            return;
        }

        // Clears state that must not carry over to the next opening of this popup.
        needMaterialCount = 0;

        ResetRepeatBattle();
        HideHeroSelectPanel();

        UIManager.s_Instance.HidePopup( POPUPNAME_E.NineUnitSelectPopup );

        // Returns to the popup that matches the menu this popup was opened from; other menus get
        // nothing reopened.
        if ( EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroSelectCanvas )
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.HeroSummonPopup, false );
        }
        else if(EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroPlaceMenu )
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.CharacterGetStagePopup, false );
        }
    }

    /// <summary>
    /// Opens the hero picker. The order matters: the panel is filled first, the open-panel state
    /// text is set, and the stage-type areas are hidden last.
    /// </summary>
    public void ShowHeroSelectPanel()
    {
        heroSelectPanel.gameObject.SetActive( true );

        heroSelectPanel.SettingPanel();

        HSPShowStageStateText();

        SwitchStageTypeTrans( false );
    }

    /// <summary>
    /// Loads the supporter prefab the first time and parents it here at the origin with unit scale;
    /// later calls reactivate the same instance. It is refreshed with SettingPopup in both cases.
    /// </summary>
    public void ShowSupporterSelectPopup()
    {
        if ( supporterSelectPopup == null )
        {
            GameObject prefab = BundleResources.Load( "Prefabs/UI/Popup/SelectSuporterPopup" ) as GameObject;
            GameObject obj = ( GameObject )Instantiate( prefab, Vector3.zero, Quaternion.identity );
            obj.transform.SetParent( this.gameObject.transform );
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            supporterSelectPopup = obj.GetComponent<NineUnitSupporterSelectPopup>();
        }
        else
        {
            supporterSelectPopup.gameObject.SetActive( true );
        }

        supporterSelectPopup.SettingPopup();
    }

    /// <summary>
    /// Closes the hero picker and clears the tab selection (-1 means no tab selected), then
    /// restores the stage layout and the closed-panel state text.
    /// </summary>
    public void HideHeroSelectPanel()
    {
        heroSelectPanel.gameObject.SetActive( false );
        userTabManager.SwitchSelectFrame( false );
        userTabManager.currentClickUserTabIdx = -1;

        SwitchStageTypeTrans( true );

        HSPHideSelectStageStateText();

        // Needed because SwitchStageTypeTrans(true) does not turn this object back on.
        partyChangeInfoObj.SetActive( true );
    }

    /// <summary>
    /// Commits the edited party. Arena defence goes to DoComplete. Otherwise the live hero array is
    /// compared with tempHeroVNumList: a change is sent to the server, or applied locally when
    /// offline, and an unchanged party just closes the panel (when bHideHeroPanel is set, the save
    /// paths close it too).
    /// </summary>
    public void SetStageParty(bool bHideHeroPanel = true)
    {
        if ( ( int )EpicTales.s_Instance.stageInfo.stageType == 0 &&
            UIManager.s_Instance.m_ArenaMenu &&
            UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf )
        {
            DoComplete();
            return;
        }

        bool isChangedHeroVnumList = false;

        // Compares index by index over m_heroVnum's length; the snapshot is a copy of that array,
        // so the lengths match. Reordering heroes also counts as a change.
        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] != tempHeroVNumList[ i ] )
            {
                isChangedHeroVnumList = true;
                break;
            }
        }

        if ( isChangedHeroVnumList )
        {
            // CoSendParty closes the panel itself only after the server accepts the party.
            if ( NetworkMgr.IsConnected() )
            {
                StartCoroutine( CoSendParty(bHideHeroPanel) );

                // Reads the saved slot number, which ClickPartySlotBtn keeps in step with
                // currentSlotNum. The Adventure party in slot 0 also becomes the main-menu hero
                // line-up.
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && PlayerPrefsMgr.LoadValueInt("AdventurePartySlotNum", 0) == 0 )
                {
                    StartCoroutine( StartChangeMainHeroVNum() );
                }
            }
            else
            {
                // Offline path: applies the same party locally without a server round trip.
                DisconnectChangeParty(bHideHeroPanel);

                if ( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && PlayerPrefsMgr.LoadValueInt( "AdventurePartySlotNum", 0 ) == 0 )
                {
                    ClientChangeMainHeroVNum();
                }
            }
        }
        else
        {
            if ( ( int )EpicTales.s_Instance.stageInfo.stageType == 0 &&
            UIManager.s_Instance.m_ArenaMenu &&
            UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf )
            {
                int isCheckNullHero = 0;

                for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
                {
                    if ( EpicTales.s_Instance.m_heroVnum[ i ] != 0 )
                    {
                        ++isCheckNullHero;
                    }
                }

                if ( isCheckNullHero < settingMinCharNum )
                {
                    UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
                    UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr( 4045 ) );
                }
                else
                {
                    HidePopup();
                }
            }
            else
            {
                // Nothing changed, so there is nothing to save; the picker is just closed.
                HideHeroSelectPanel();
            }

        }
    }

    /// <summary>
    /// Sends the current party to the game server and, on success, applies it locally. Empty slots
    /// are sent as 0 so slot positions are kept. Until the server accepts it, tempHeroVNumList is
    /// not updated, so the next SetStageParty call still sees the change.
    /// </summary>
    IEnumerator CoSendParty(bool bHideHeroPanel)
    {
        List<short> heroList = new List<short>();

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++ )
        {
            heroList.Add( ( short )EpicTales.s_Instance.m_heroVnum[ i ] );
        }

        SvrParty party = new SvrParty();
        party.StageType = ( byte )EpicTales.s_Instance.stageInfo.stageType;
        party.Slot = currentSlotNum;
        party.HeroId = heroList;

        // The server answers with a bool payload; only the success flag and ReturnCode are read
        // below.
        var response = NetworkMgr.GameServer.SendOPREncrypted<bool>( "sendPartyOPR", party );

        // Blocks input with the loading bar until the request completes.
        yield return response.WaitUntilDoneWithLoadingBar();

        if ( response.IsSucceeded )
        {
            // Completes the party formation tutorial step and plays dialogue 26 on the first
            // successful save.
            if ( EpicTales.IsTutorial( ( int )TUTO_STEP.PARTY_FORMATION ) )
            {
                EpicTales.SetTutorial( ( int )TUTO_STEP.PARTY_FORMATION );
                EpicTales.s_Instance.TutoDialogue( 26 );
            }

            // Stores the accepted party before the snapshot is updated, so both describe the same
            // line-up.
            EpicTales.s_Instance.SetBattleParty( party );

            tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

            // GoldenIslands supporters: each party hero clears at most one matching non-zero entry
            // in the mercenary list. Party 101 against mercenaries [0,101,205] leaves [0,0,205].
            if ( EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands )
            {
                for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
                {
                    int heroVNum = EpicTales.s_Instance.m_heroVnum[ i ];

                    if ( heroVNum == 0 )
                    {
                        continue;
                    }

                    for ( int j = 0; j < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; ++j )
                    {
                        int merVNum = EpicTales.s_Instance.m_mercernaryHeroVnum[ j ];

                        if ( merVNum == 0 )
                        {
                            continue;
                        }

                        if ( heroVNum == merVNum )
                        {
                            EpicTales.s_Instance.m_mercernaryHeroVnum[ j ] = 0;
                            break;
                        }
                    }
                }

                // Redraws the supporter tabs after entries were removed.
                goldIslandInfo.SettingSuppoterTabs();
            }

            if ( bHideHeroPanel )
            {
                HideHeroSelectPanel();
            }


            // Refreshes menu notifications that depend on the party.
            EpicTales.s_Instance.m_InfoNotifyData.RefreshGoodsMenuNotify();
            DBG.Log( "SetPartyComplate!" );
        }
        else if ( response.ReturnCode == 58 ) // null party
        {
            DBG.Log( ErrorCode.NullParty.ToString() + " : " + response.ReturnCode );
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr( 10119 ) );
        }
        else
        {
            // Other return codes go to the shared error handler.
            NetworkMgr.Instance.ProcessError( response );
            DBG.Log( response.ReturnCode );
        }
    }

    /// <summary>
    /// Offline counterpart of CoSendParty's success path: builds the same SvrParty and applies it
    /// locally, updates the snapshot, prunes GoldenIslands mercenaries and optionally closes the
    /// panel. It skips the tutorial and the notify refresh.
    /// </summary>
    public void DisconnectChangeParty(bool bHideHeroPanel)
    {
        List<short> heroList = new List<short>();

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++ )
        {
            heroList.Add( ( short )EpicTales.s_Instance.m_heroVnum[ i ] );
        }

        SvrParty party = new SvrParty();
        party.StageType = ( byte )EpicTales.s_Instance.stageInfo.stageType;
        party.Slot = currentSlotNum;
        party.HeroId = heroList;

        EpicTales.s_Instance.SetBattleParty( party );

        tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

        if ( EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands )
        {
            for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
            {
                int heroVNum = EpicTales.s_Instance.m_heroVnum[ i ];

                if ( heroVNum == 0 )
                {
                    continue;
                }

                for ( int j = 0; j < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; ++j )
                {
                    int merVNum = EpicTales.s_Instance.m_mercernaryHeroVnum[ j ];

                    if ( merVNum == 0 )
                    {
                        continue;
                    }

                    if ( heroVNum == merVNum )
                    {
                        EpicTales.s_Instance.m_mercernaryHeroVnum[ j ] = 0;
                        break;
                    }
                }
            }

            goldIslandInfo.SettingSuppoterTabs();
        }

        if ( bHideHeroPanel )
        {
            HideHeroSelectPanel();
        }
    }

    /// <summary>
    /// Sends the Adventure slot 0 party as the main-menu heroes. Non-empty slots are packed to the
    /// front and padded with 0 up to m_mainCharVnum's length, so [0,12,0,7,0,0] becomes
    /// [12,7,0,0,0,0] for a length of 6. On success the main menu characters are rebuilt.
    /// </summary>
    private IEnumerator StartChangeMainHeroVNum()
    {
        List<short> heroList = new List<short>();

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] == 0 )
            {
                continue;
            }

            heroList.Add( ( short )EpicTales.s_Instance.m_heroVnum[ i ] );
        }

        for ( int i = heroList.Count; i < EpicTales.s_Instance.m_mainCharVnum.Length; ++i )
        {
            heroList.Add( 0 );
        }

        // Runs alongside CoSendParty, which SetStageParty starts in the same frame; each request
        // waits for its own response.
        var response = NetworkMgr.GameServer.SendOPREncrypted<bool>( "sendChangeMainHeroVNumOPR", heroList );

        yield return response.WaitUntilDoneWithLoadingBar();

        // The local main hero array is only overwritten after the server accepts the list.
        if ( response.IsSucceeded )
        {
            for ( int i = 0; i < heroList.Count; ++i )
            {
                EpicTales.s_Instance.m_mainCharVnum[ i ] = heroList[ i ];
            }

            MainMenuCharManager.sInstance.CreateChar();
            DBG.Log( "ChangeMainHeroVNum Complate" );
        }
        else
        {
            NetworkMgr.Instance.ProcessError( response );
            DBG.Log( response.ReturnCode );
        }
    }

    /// <summary>
    /// Offline version of StartChangeMainHeroVNum: the same packing and zero padding, written
    /// straight into m_mainCharVnum before the main menu characters are rebuilt.
    /// </summary>
    private void ClientChangeMainHeroVNum()
    {
        List<int> heroList = new List<int>();

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] == 0 )
            {
                continue;
            }

            heroList.Add( EpicTales.s_Instance.m_heroVnum[ i ] );
        }

        for ( int i = heroList.Count; i < EpicTales.s_Instance.m_mainCharVnum.Length; ++i )
        {
            heroList.Add( 0 );
        }

        for ( int i = 0; i < heroList.Count; ++i )
        {
            EpicTales.s_Instance.m_mainCharVnum[ i ] = heroList[ i ];
        }

        MainMenuCharManager.sInstance.CreateChar();
        DBG.Log( "Clent ChangeMainHeroVNum Complate" );
    }

    /// <summary>
    /// Creates the shared race info popup on UIManager the first time, then shows it with the
    /// current stage's main race. It relies on GetStageInfo returning a stage for the current type.
    /// </summary>
    public void ShowHeroPlaceRaceInfoPopup()
    {
        if ( UIManager.s_Instance.m_HeroPlaceRaceInfoPopup == null )
        {
            GameObject prefab = BundleResources.Load<GameObject>( "Prefabs/UI/Menu/HeroPlaceRaceInfoPopup" );
            GameObject go = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
            UIManager.s_Instance.m_HeroPlaceRaceInfoPopup = go.GetComponent<HeroPlaceRaceInfoPopup>();
        }

        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.gameObject.SetActive( true );
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.SettingPopup( GetStageInfo().mainRace, true );
    }

    /// <summary>
    /// Switches to another saved party slot. Clicking the active slot does nothing. The new slot is
    /// saved per stage type, its party is loaded and a new snapshot is taken, so the switch itself
    /// is not treated as an edit to save.
    /// </summary>
    public void ClickPartySlotBtn( int btnNum )
    {
        if ( currentSlotNum == btnNum )
        {
            return;
        }

        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.Adventure:
                PlayerPrefsMgr.SaveValue( "AdventurePartySlotNum", btnNum );
                break;
            case eStageType.Dungeon:
                PlayerPrefsMgr.SaveValue( "DungeonPartySlotNum", btnNum );
                break;
        }
        
        // btnNum is cast to byte here; the same value is used for the load call and for later
        // saves.
        currentSlotNum = ( byte )btnNum;

        EpicTales.s_Instance.SetStageParty( ( byte )EpicTales.s_Instance.stageInfo.stageType, ( byte )btnNum  );

        tempHeroVNumList = new List<int>( EpicTales.s_Instance.m_heroVnum );

        // Redraws tabs and slot highlights for the newly loaded party.
        SettingUserTab();
        RefreshPartySlotBtn();
    }

    /// <summary>
    /// Highlights the button whose index equals currentSlotNum and dims all others.
    /// </summary>
    private void RefreshPartySlotBtn()
    {
        for ( int i = 0; i < partySlotBtnImageList.Length; ++i )
        {
            if ( i == currentSlotNum )
            {
                partySlotBtnImageList[ i ].sprite = slotBtnEanble;
            }
            else
            {
                partySlotBtnImageList[ i ].sprite = slotBtnDisable;
            }
        }
    }

    /// <summary>
    /// Empties every HeroStory slot whose hero has m_HeroStoryHp of 0 or less, then commits through
    /// SetStageParty. SettingPopup calls this after taking the snapshot, so any removal is saved
    /// and the hero panel is closed.
    /// </summary>
    private void CheckHSDieHero()
    {
        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] == 0 )
            {
                continue;
            }

            if ( EpicTales.s_Instance.baseObjDic[ EpicTales.s_Instance.m_heroVnum[ i ] ].m_HeroStoryHp <= 0 )
            {
                EpicTales.s_Instance.m_heroVnum[ i ] = 0;
            }
        }

        SetStageParty(true);
    }

    /// <summary>
    /// Commits the arena defence line-up. If fewer slots are filled than settingMinCharNum (6 in
    /// this mode), notice 4045 is shown and nothing is stored. Otherwise the line-up is copied into
    /// m_ArenaDefenceCharVnum, with empty slots kept as 0, and sent through ArenaMgr.
    /// </summary>
    private void DoComplete()
    {
        int isCheckNullHero = 0;

        for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
        {
            if ( EpicTales.s_Instance.m_heroVnum[ i ] == 0 )
            {
                continue;
            }

            ++isCheckNullHero;
        }

        if ( isCheckNullHero < settingMinCharNum )
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr( 4045 ) );
        }
        else
        {
            List<short> newHeroVnList = new List<short>();

            for ( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i )
            {
                EpicTales.s_Instance.m_ArenaDefenceCharVnum[ i ] = EpicTales.s_Instance.m_heroVnum[ i ];
                newHeroVnList.Add( ( short )EpicTales.s_Instance.m_heroVnum[ i ] );
            }

            // When offline the local defence array has already been overwritten, but no request is
            // sent and the popup stays open.
            if ( NetworkMgr.IsConnected() )
            {
                StartCoroutine( ArenaMgr.s_Instance.updateMyArenaHeroOPR( 1, newHeroVnList, AfterUpdateArenaDefenceHero ) );
            }
        }
    }

    /// <summary>
    /// Callback for the defence update. Return code 0 stores the lock flag and rank; any other code
    /// goes to ArenaErrorCheck. In both cases the arena menu is refreshed and this popup closes.
    /// </summary>
    public void AfterUpdateArenaDefenceHero( sbyte retcode, bool locked, int rank )
    {
        if ( retcode == 0 )
        {
            EpicTales.s_Instance.m_ArenaLock = locked;
            EpicTales.s_Instance.m_MyArenaRank = rank;
        }
        else
        {
            EpicTales.s_Instance.ArenaErrorCheck( retcode );
        }

        UIManager.s_Instance.m_ArenaMenu.Refresh();

        HidePopup();
    }

    /// <summary>
    /// Decides whether the previous/next stage arrows can be used. Both are hidden when this popup
    /// was opened over the hero place, inventory or hero select screens. Otherwise an arrow is
    /// shown only if a neighbouring stage exists and has been cleared (Perfect or AlreadyClear).
    /// </summary>
    private void SetActiveArrowBtns()
    {
        if ( ( UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf ) ||
            ( UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf ) ||
            (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf ) )
        {
            prevBtn.gameObject.SetActive( false );
            nextBtn.gameObject.SetActive( false );
            return;
        }

        IntAdventureElementDic adventureElements = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;

        List<StageElement> adventureStageList = adventureElements[ EpicTales.s_Instance.stageInfo.iMapIdx ].stageElement;

        // If the current stage number is not in the map's list, the arrows keep the state
        // SettingAdventureElse gave them.
        for ( int i = 0; i < adventureStageList.Count; ++i )
        {
            if ( adventureStageList[ i ].StageNum == EpicTales.s_Instance.stageInfo.iStageNum )
            {
                if ( i == 0 )
                {
                    prevBtn.gameObject.SetActive( false );
                }
                else
                {
                    // Checks stage number iStageNum - 1 rather than the list entry before it, so
                    // this relies on neighbouring entries having consecutive stage numbers.
                    eAdventureClear isPerfectClear = EpicTales.s_Instance.GetAdventureClear( EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageNum - 1 );

                    if ( isPerfectClear == eAdventureClear.Perfect || isPerfectClear == eAdventureClear.AlreadyClear )
                    {
                        prevBtn.gameObject.SetActive( true );
                    }
                    else
                    {
                        prevBtn.gameObject.SetActive( false );
                    }
                }

                // The last stage in the map has no next arrow; otherwise stage iStageNum + 1 must
                // be cleared.
                if ( i == adventureStageList.Count - 1 )
                {
                    nextBtn.gameObject.SetActive( false );
                }
                else
                {
                    eAdventureClear isPerfectClear = EpicTales.s_Instance.GetAdventureClear( EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageNum + 1 );

                    if ( isPerfectClear == eAdventureClear.Perfect || isPerfectClear == eAdventureClear.AlreadyClear )
                    {
                        nextBtn.gameObject.SetActive( true );
                    }
                    else
                    {
                        nextBtn.gameObject.SetActive( false );
                    }
                }


                break;
            }
        }
    }

    /// <summary>
    /// Moves to the previous stage in the map list and rebuilds the whole popup through
    /// SettingPopup. The current stage is found by the StageNum of the element at iStageIdx. On the
    /// first stage it returns early, so the repeat count is not reset.
    /// </summary>
    public void ClickPrevStageArrowBtn()
    {
        StageElement nowStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[ EpicTales.s_Instance.stageInfo.iMapIdx ].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx );

        IntAdventureElementDic adventureElements = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;

        List<StageElement> adventureStageList = adventureElements[ EpicTales.s_Instance.stageInfo.iMapIdx ].stageElement;

        for ( int i = 0; i < adventureStageList.Count; ++i )
        {
            if ( adventureStageList[ i ].StageNum == nowStageElement.StageNum )
            {
                if ( i == 0 )
                {
                    return;
                }

                EpicTales.s_Instance.stageInfo.SetStageInfo( EpicTales.s_Instance.stageInfo.iMapIdx, adventureStageList[ i - 1 ].StageNum );
                // SettingPopup reloads the party and snapshot for the new stage, so unsaved edits
                // are dropped.
                SettingPopup();
                break;
            }
        }

        // Runs after the rebuild and clears repeat settings chosen for the previous stage.
        HSPHideSelectStageStateText();
        ResetRepeatBattle();
    }

    /// <summary>
    /// Moves to the next stage in the map list, matched on iStageNum. Like the previous arrow, it
    /// returns early without resetting on the last stage.
    /// </summary>
    public void ClickNextStageArrowBtn()
    {
        IntAdventureElementDic adventureElements = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;

        List<StageElement> adventureStageList = adventureElements[ EpicTales.s_Instance.stageInfo.iMapIdx ].stageElement;

        for ( int i = 0; i < adventureStageList.Count; ++i )
        {
            if ( adventureStageList[ i ].StageNum == EpicTales.s_Instance.stageInfo.iStageNum )
            {
                if ( i == adventureStageList.Count - 1 )
                {
                    return;
                }

                EpicTales.s_Instance.stageInfo.SetStageInfo( EpicTales.s_Instance.stageInfo.iMapIdx, adventureStageList[ i + 1 ].StageNum );
                SettingPopup();
                break;
            }
        }

        HSPHideSelectStageStateText();
        ResetRepeatBattle();
    }

    /// <summary>
    /// Starts auto battle after checks run in a fixed order; the first one that fails shows its
    /// message and stops. The checks are: the stage needs a 3-star clear; soulStoneInven must hold
    /// fewer than 197 entries; limited stages need challenges left; m_iBlackStone must cover
    /// iReqStone; and at least one item 60700 is needed.
    /// </summary>
    public void ClickAutoBattleBtn()
    {
        if ( GetStageInfo().ClearStar < 3 )
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4046));
            return;
        }

        if ( EpicTales.s_Instance.soulStoneInven.Count >= 197 )
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr( 10120 ) );
            return;
        }

        // Battle type 1 and above have limited challenges, and running out blocks auto battle.
        if ( EpicTales.s_Instance.stageInfo.iBattleType >= 1 &&
            GetStageInfo().ChallengeCount >= GetStageInfo().RepeatCnt )
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr( 6020 ) );
            return;
        }

        if (EpicTales.s_Instance.m_iBlackStone < EpicTales.s_Instance.stageInfo.iReqStone)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Shoes);
            return;
        }

        // Without a ticket, the buy popup opens (created under this popup the first time) instead
        // of starting.
        if ( EpicTales.s_Instance.GetInvenItemCount( 60700 ) < 1 )
        {
            if ( buyAutoBattleTicketPopup == null )
            {
                GameObject prefab = BundleResources.Load( "Prefabs/UI/Popup/BuyAutoBattleTicketPopup" ) as GameObject;
                GameObject obj = ( GameObject )Instantiate( prefab, Vector3.zero, Quaternion.identity );
                obj.transform.SetParent( this.gameObject.transform );
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                buyAutoBattleTicketPopup = obj.GetComponent<BuyAutoBattleTicketPopup>();
            }
            else
            {
                buyAutoBattleTicketPopup.gameObject.SetActive( true );
            }
        }
        else
        {
            // With a ticket, this popup closes and the reward popup takes over.
            UIManager.s_Instance.HidePopup( POPUPNAME_E.NineUnitSelectPopup );
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.AutoBattleRewardPopup, false );
            UIManager.s_Instance.m_AutoBattleRewardPopup.SettingPopup();
        }
    }

    /// <summary>
    /// Opens the repeat count settings popup, creating it from its prefab under this popup the
    /// first time and reactivating it afterwards.
    /// </summary>
    public void ClickRepeatBattleBtn()
    {
        if ( repeatSetPopup == null )
        {
            GameObject prefab = BundleResources.Load( "Prefabs/UI/Popup/RepeatPopup" ) as GameObject;
            GameObject obj = ( GameObject )Instantiate( prefab, Vector3.zero, Quaternion.identity );
            obj.transform.SetParent( this.gameObject.transform );
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            repeatSetPopup = obj.GetComponent<RepeatSetPopup>();
        }
        else
        {
            repeatSetPopup.gameObject.SetActive( true );
        }

        repeatSetPopup.SettingPopup( true );
    }

    public void ClickEnterCntResetBtn()
    {
       // 충전 3번을 하면 팝업이 출력되지 않도록...
        if (GetStageInfo().ChargeCnt >= 3 )
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
            return;
        }

        // Created from its prefab and parented here the first time; later calls reactivate the
        // same instance before SettingPopup refreshes it.
        if ( chargeEnterPopup == null )
        {
            GameObject go = BundleResources.Load( "Prefabs/UI/Popup/ChargeEnterCntPopup" ) as GameObject;
            GameObject go2 = Instantiate( go );
            chargeEnterPopup = go2.GetComponent<ChargeEnterCntPopup>();
            chargeEnterPopup.transform.SetParent( this.transform );
            chargeEnterPopup.transform.localScale = Vector3.one;
            chargeEnterPopup.transform.localPosition = Vector3.zero;
        }
        else
        {
            chargeEnterPopup.gameObject.SetActive( true );
        }

        chargeEnterPopup.SettingPopup();
    }

    /// <summary>
    /// Opens the party skill info popup, created under this popup the first time and reused later.
    /// HidePopup closes it through its own HidePopup.
    /// </summary>
    public void ClickPartySkillInfoBtn()
    {
        if ( partySkillInfoPopup == null )
        {
            GameObject go = BundleResources.Load( "Prefabs/UI/Popup/PartySkillInfoPopup" ) as GameObject;
            GameObject go2 = Instantiate( go );
            partySkillInfoPopup = go2.GetComponent<PartySkillInfoPopup>();
            partySkillInfoPopup.transform.SetParent( this.transform );
            partySkillInfoPopup.transform.localScale = Vector3.one;
            partySkillInfoPopup.transform.localPosition = Vector3.zero;
        }
        else
        {
            partySkillInfoPopup.gameObject.SetActive( true );
        }

        partySkillInfoPopup.SettingPopup();
    }

    /// <summary>
    /// Opens the choose popup for the given kind, loading it from its prefab the first time and
    /// reusing it later.
    /// </summary>
    public void ShowNineUnitChoosePopup(NineUnitChooseKind_E kind)
    {
        if ( nineUnitChoosePopup == null )
        {
            GameObject go = BundleResources.Load( "Prefabs/UI/Popup/NineUnitSelectChoosePopup" ) as GameObject;
            GameObject go2 = Instantiate( go );
            nineUnitChoosePopup = go2.GetComponent<NineUnitSelectChoosePopup>();
            nineUnitChoosePopup.transform.SetParent( this.transform );
            nineUnitChoosePopup.transform.localScale = Vector3.one;
            nineUnitChoosePopup.transform.localPosition = Vector3.zero;
        }
        else
        {
            nineUnitChoosePopup.gameObject.SetActive( true );
        }

        nineUnitChoosePopup.SettingPopup( kind, true );
    }

    /// <summary>
    /// Sends the start request to the start button that matches the stage type. Adventure and
    /// Dungeon share the five-unit button, and Arena and HeroStory share the nine-unit button.
    /// </summary>
    public void ClickStartBattle()
    {
        switch ( EpicTales.s_Instance.stageInfo.stageType )
        {
            case eStageType.Adventure:
            case eStageType.Dungeon:
                fiveBattleStartBtn.AdmissionBattle();
                break;
            case eStageType.Arena:
            case eStageType.HeroStory:
                nineBattleStartBtn.AdmissionBattle();
                break;
            case eStageType.Abyss:
                abyssBattleStartBtn.AdmissionBattle();
                break;
            case eStageType.GoldenIslands:
                goldIslandStartBtn.AdmissionBattle();
                break;
            // Stage type None (arena defence) has no battle to start here.
            default:
                break;
        }
    }

    /// <summary>
    /// Stores the amount for needMaterialCount until HidePopup resets it to 0.
    /// </summary>
    public void SetNeedMaterialCount(int Count)
    {
        needMaterialCount = Count;
    }
}
