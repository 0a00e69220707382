/*
 * Popup for choosing how many times to repeat a stage, from 2 to 10. SettingPopup resets the count
 * and looks up the stage data (and for dungeons the dungeon), then disables the set button when
 * stones or remaining entries can't cover two runs. OnRepeatUp applies the same checks to one more
 * run. OK or Cancel writes the repeat counters to EpicTales, resumes battle speed if a battle is
 * running, and refreshes the unit selection popup's text when opened from there.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepeatSetPopup : MonoBehaviour {
	public Text repeatCount;
    public ButtonSound repeatSetBtn;
    public LocalizedText repeatSetBtnText;
    public Image backImage;
	/// <summary>
	/// Chosen repeat count, kept within 2..10 by the up and down handlers.
	/// </summary>
	private int repeat = 0;

	private StageElement findStage = null;
    private DungeonElement findDungeon = null;

	/// <summary>
	/// True when opened with bFlag set, as the unit selection refresh in OK and Cancel relies on.
	/// </summary>
	private bool bUnitSelect = false;

	public RepeatSetPopup() {

	}
	
	public void SettingPopup( bool bFlag = false )
    {
		bUnitSelect = bFlag;
		// Opaque white backdrop when bUnitSelect is set, fully transparent otherwise.
		backImage.color = ( bUnitSelect == true ) ? Color.white : new Color( 1f, 1f, 1f, 0.0f );

        repeatCount.text = "2";
        repeat = 2; 

        switch( EpicTales.s_Instance.stageInfo.stageType ) {
		case eStageType.Adventure :
			// findStage is only assigned for adventure and dungeon stages; other stage types keep
			// the previous lookup.
			findStage = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx);
			break;
		case eStageType.Dungeon :
			findStage = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement( EpicTales.s_Instance.stageInfo.iStageIdx);
            findDungeon = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx];
			break;
		}
		repeatSetBtn.interactable = true;
        repeatSetBtnText.color = new Color( repeatSetBtnText.color.r, repeatSetBtnText.color.g, repeatSetBtnText.color.b, 1.0f );

        if ( BattleMgr.s_Instance != null )
        {
            // Two runs cost 2 × ReqStone outside battle but one stone less inside battle; with
            // ReqStone 5 the button needs 9 stones in battle and 10 outside.
            if (EpicTales.s_Instance.m_iBlackStone < findStage.Reward.ReqStone + ( findStage.Reward.ReqStone - 1 ) )
            {
                repeatSetBtn.interactable = false;
                repeatSetBtnText.color = new Color(repeatSetBtnText.color.r, repeatSetBtnText.color.g, repeatSetBtnText.color.b, 0.5f);
            }
        } 
        else
        {
            if (EpicTales.s_Instance.m_iBlackStone < findStage.Reward.ReqStone + findStage.Reward.ReqStone )
            {
                repeatSetBtn.interactable = false;
                repeatSetBtnText.color = new Color(repeatSetBtnText.color.r, repeatSetBtnText.color.g, repeatSetBtnText.color.b, 0.5f);
            }

        }


		if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure ) {
			// Adventure stages with BattleType above 0, and dungeons, need at least two entries
			// left; e.g. RepeatCnt 5 with ChallengeCount 4 disables the button.
			if( findStage.BattleType > 0 && findStage.ChallengeCount >= findStage.RepeatCnt - 1 )
            {
                repeatSetBtn.interactable = false;
                repeatSetBtnText.color = new Color( repeatSetBtnText.color.r, repeatSetBtnText.color.g, repeatSetBtnText.color.b, 0.5f );
            }
        } else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon ) {
            if (findDungeon.enterCount >= findDungeon.maxCount - 1)
            {
                repeatSetBtn.interactable = false;
                repeatSetBtnText.color = new Color( repeatSetBtnText.color.r, repeatSetBtnText.color.g, repeatSetBtnText.color.b, 0.5f );
            }
        }

		gameObject.SetActive(true);
    }

    public void OnRepeatCancel()
    {
        EpicTales.s_Instance.m_iRepeatCnt = 0;
        EpicTales.s_Instance.m_iNowRepeatCnt = 0;

		OnClick();
		gameObject.SetActive(false);
		if( bUnitSelect == true ) {
			UIManager.s_Instance.m_NineUnitSelectPopup.SetRepeatText();
		}
    }

    public void OnRepeatOk()
    {
		// Progress starts at run 1 of repeat; cancel zeroes both counters.
		EpicTales.s_Instance.m_iRepeatCnt = repeat;
		EpicTales.s_Instance.m_iNowRepeatCnt = 1;
		OnClick();
        gameObject.SetActive( false );
		if( bUnitSelect == true ) {
			UIManager.s_Instance.m_NineUnitSelectPopup.SetRepeatText();
		}
    }

	/// <summary>
	/// Same resume step as PauseBtn.HideClick, skipped when no battle is running.
	/// </summary>
	private void OnClick()
	{
		if( BattleMgr.s_Instance == null ) 
			return ;

		if( BattleMgr.s_Instance.bLockBtn ) {
			BattleMgr.s_Instance.beforeSpeedBattle();
			Time.timeScale *= 1.5f;
		} else {
			BattleMgr.s_Instance.beforeSpeedBattle();
		}
		
		BattleMgr.s_Instance.pausePanel.SetActive (false);

	}

	public void OnRepeatUp()
	{
        if ( BattleMgr.s_Instance != null )
        {
            // Checks that one more run is affordable: with repeat 2 and ReqStone 5, going to 3
            // needs 14 stones in battle and 15 outside.
            if (EpicTales.s_Instance.m_iBlackStone < repeat * findStage.Reward.ReqStone + ( findStage.Reward.ReqStone - 1 ) )
            {
                return ;
            }

        } 
        else
        {
            if (EpicTales.s_Instance.m_iBlackStone < repeat * findStage.Reward.ReqStone + findStage.Reward.ReqStone )
            {
                return ;
            }

        }

		if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure ) {
			// Also refused when the remaining entries would not cover repeat + 1 runs.
			if( findStage.BattleType > 0 && findStage.ChallengeCount >= findStage.RepeatCnt - repeat ) {
				return ;
			}
		} else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon ) {
			if(findDungeon.enterCount >= findDungeon.maxCount - repeat)
			{
				return ;
			}
		}

		repeat++;
		
		// The count is capped at 10 runs.
		if( repeat > 10 )
			repeat = 10;

		repeatCount.text = repeat.ToString();
	}

	public void OnRepeatDown()
	{
		repeat--;
		
		// The count never drops below 2.
		if( repeat < 2 )
			repeat = 2;

		repeatCount.text = repeat.ToString();
	}

	public void OnHidePopup()
	{
		gameObject.SetActive( false );
	}
}
