/*
 * Runs a timed "max final" skill moment for one character. InitMaxFinal places the gauge beside
 * the caster, mutes every other unit's sounds and activates the object. InitFinalTime then starts
 * a countdown, and slows the game to 0.2 speed when the player can interact. Update shrinks a
 * ring, and OnClick grades the tap by the ring's scale into charObj.maxRatio of 0, 50 or 100; with
 * no tap, Update grades a miss or calls HeroBattle. A second 0.5-second phase hides the visuals
 * and deactivates the object, so OnDisable resets the flags and unmutes sounds. InitMaxFinal must
 * run before InitFinalTime, since both read charObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxSimpleFinalSkillMgr : MonoBehaviour {

	public GameObject gageObj;

	public GameObject magicFail;
	public GameObject magicMax;
	public GameObject magicTMax;

	public GameObject magicCircle;
	public GameObject magicRing;

	public GameObject descObj;

	public Text maxText;

	public Image maxBg;
	public Image maxBg2;

	public Sprite[] maxBgSpr;

	/// <summary>
	/// Gate for Update: while false the countdown does not run; InitFinalTime sets it, and the end
	/// of the second phase or OnDisable clears it.
	/// </summary>
	private bool finalSkill = false;
    
	/// <summary>
	/// Remaining countdown in real seconds, since Update divides deltaTime by timeScale; it starts
	/// at 1.0 or 0.2 in the first phase and at 0.5 in the second.
	/// </summary>
	private float finalTime = 1.0f;

	private CharObj charObj = null;

	/// <summary>
	/// Set by the first accepted OnClick, so a tap is graded once and the ring stops shrinking.
	/// </summary>
	private bool isClick = false;
    
    /// <summary>
    /// Latches that keep the miss branch and the hide branch of Update from running more than once
    /// per activation.
    /// </summary>
    private bool bMagicHide = false;
    private bool bMagicFail = false;

	/// <summary>
	/// True during the grading phase, false during the 0.5-second follow-up phase that starts when
	/// the first countdown reaches zero.
	/// </summary>
	private bool bFirstTime = true;
	private Vector3 originRing = new Vector3( 1.0f, 1.0f, 1.0f );

	/// <summary>
	/// Result text chosen by OnClick, the miss branch or HeroBattle; it is pushed to the caster's
	/// HUD when the first phase ends and then cleared.
	/// </summary>
	private string sSkillEffText;

	/// <summary>
	/// Starts with every result visual hidden; InitFinalTime resets the latches again on each
	/// activation.
	/// </summary>
	void Awake()
	{
		magicFail.SetActive( false );
		magicMax.SetActive( false );
		magicTMax.SetActive( false );
		magicCircle.SetActive( false );
		maxText.gameObject.SetActive( false );
		maxBg.gameObject.SetActive( false );
		maxBg2.gameObject.SetActive( false );
        bMagicHide = false;
        bMagicFail = false;
	}
    
	/// <summary>
	/// Runs on any deactivation, including the self-deactivation at the end of Update, and undoes
	/// InitMaxFinal: flags go back to their start values, visuals hide and sounds are unmuted.
	/// </summary>
	void OnDisable()
	{
		// 튜토리얼용.
		if( charObj != null && charObj.IsDead() == false ) {
			charObj.bTutoSkill = false;
		}

		// 다 사라지게.
		bFirstTime = true;
		finalSkill = false;
		isClick = false;
		magicFail.SetActive( false );
		magicMax.SetActive( false );
		magicTMax.SetActive( false );
		magicCircle.SetActive( false );
		maxText.gameObject.SetActive( false );
		maxBg.gameObject.SetActive(false);
		maxBg2.gameObject.SetActive(false);
		descObj.SetActive( false );
		bMagicHide = false;
		bMagicFail = false;

		// Unmutes every player and monster, the caster included even though InitMaxFinal skipped
		// it; null entries and units without a sound player are passed over.
		for( int i=0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
		{
			if(BattleMgr.s_Instance.arrPlayerList[i] == null)
				continue;

			if( BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer != null )
				BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer.SoundMute(false);
		}
		
		for( int i=0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
		{
			if(BattleMgr.s_Instance.arrMonsterList[i] == null)
				continue;
			
			if( BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer != null )
				BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer.SoundMute(false);
		}
		
		EpicTales.s_Instance.m_audioBoxMgr.HitSoundMute(false);
	}

	void Start () {
	
	}

	void Update () {
		if (finalSkill == false)
			return;

        // 일딘 게임 멈추면은 시간 멈추고.
        if ( BattleMgr.s_Instance != null && !BattleMgr.s_Instance.CheckGameState() )
        {
            // While the battle state check fails, the countdown freezes and a slowed scale in (0,
            // 1] is put back to 1; a scale of 0 is left alone.
            if ( Time.timeScale > 0.0f && Time.timeScale <= 1.0f )
            {
                Time.timeScale = 1.0f;
            }
            return;
        }

		// Dividing by timeScale makes the countdown run on real time: at scale 0.2 a scaled step
		// of 0.004 removes 0.02 from finalTime. At scale 0 nothing is removed.
		if( Time.timeScale > 0.0f ) {
			finalTime -= Time.deltaTime / Time.timeScale;
		}

		// The ring shrinks only for an interactive player before any tap, mapping finalTime
		// 0.6..0.2 onto scale 1..0; e.g. 0.4 gives 0.5, 0.36 gives 0.4 and 0.28 gives 0.2. Before
		// 0.6 it keeps the full scale set by InitFinalTime.
		if( charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena && isClick == false && bFirstTime == true && finalTime <= 0.6f && finalTime >= 0.2f ) 
		{
			magicRing.transform.localScale = originRing * ( ( finalTime - 0.2f ) / 0.4f );
			// These thresholds match OnClick's grading bands, and they pair magicTMax and magicMax
			// with the same grades HeroBattle uses.
			if( magicRing.transform.localScale.x <= 0.2f ) {
				magicFail.SetActive( false );
				magicMax.SetActive( false );
				magicTMax.SetActive( true );
			}
			else if( magicRing.transform.localScale.x <= 0.4f ) {
				magicFail.SetActive( false );
				magicMax.SetActive( true );
				magicTMax.SetActive( false );
			}
		}
		  
		// First expiry ends grading: normal speed returns, the result text goes to the HUD and the
		// 0.5-second follow-up begins. Second expiry restores battle speed, plays the final
		// animation and deactivates this object, which triggers OnDisable.
		if ( finalTime <= 0.0f ) {
			if( bFirstTime == true ) {
				bFirstTime = false;
				finalTime = 0.5f;
				Time.timeScale = 1.0f;
				magicCircle.SetActive( false );
				if ( charObj.myHud != null) {
					charObj.myHud.AddSkillText( sSkillEffText, Color.white, 0.0f, 0.0f, 0.0f );
				}

				sSkillEffText = string.Empty;
			}
			else {
				bFirstTime = true;
				finalSkill = false;
				isClick = false;
				BattleMgr.s_Instance.beforeSpeedBattle();
				// 최종 스킬에 대한 자체 보정을 없애자.
				charObj.FinalAnimation( 1.0f, false, true, false );
				maxText.gameObject.SetActive( false );
				maxBg.gameObject.SetActive(false);
				maxBg2.gameObject.SetActive(false);
				descObj.SetActive( false );
				gameObject.SetActive( false );
			}
			return;
		}
		else if ( isClick == false && bFirstTime == true && finalTime < 0.2f )
		{
            if (bMagicFail)
				return;
            bMagicFail = true;
			// A zero ring makes any later OnClick land in the fail grade, because scale 0 fails
			// the (0, 0.2] check.
			magicRing.transform.localScale = originRing * 0;
			if( charObj.IsMonster() || EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.PaidBuff.AutoCritical == true ) {
				HeroBattle();
			}
			else {
				magicFail.SetActive( true );

				magicMax.SetActive( false );
				magicTMax.SetActive( false );
				magicCircle.SetActive( false );
				BattleMgr.s_Instance.skillNamePanel.SetActive(false);

				maxText.text = Translation.GetStr( 6066 );
                maxText.color = new Color( 198 / 255.0f, 0 / 255.0f, 37 / 255.0f );
				maxText.gameObject.SetActive( true );

				maxBg.sprite = maxBgSpr[0 ];
				maxBg.gameObject.SetActive(true);
				maxBg2.sprite = maxBgSpr[ 0 ];
				maxBg2.gameObject.SetActive(true);
				descObj.SetActive( false );

				sSkillEffText = Translation.GetStr( 6066 );

				// maxRatio 0 is the fail grade, the same value as OnClick's fallback.
				charObj.maxRatio = 0.0f;
			}
        }
        else if ( bFirstTime == false && finalTime <= 0.3f)
		{
            if (bMagicHide)
                return;
            bMagicHide = true;
			magicFail.SetActive( false );
			magicMax.SetActive( false );
			magicTMax.SetActive( false );
			maxText.gameObject.SetActive( false );
			maxBg.gameObject.SetActive(false);
			maxBg2.gameObject.SetActive(false);
			descObj.SetActive( false );
		}

	}

	/// <summary>
	/// Projects the caster's ground position (y forced to 0) through the main camera's viewport
	/// into the world space of the camera under goodsInfo's parent, so the gauge lines up with the
	/// character on that camera.
	/// </summary>
	public void InitMaxFinal( CharObj obj ) {
		charObj = obj;

		Vector3 camPos = Vector3.zero;
		Vector3 pos = new Vector3( charObj.gameObject.transform.position.x, 0.0f, charObj.gameObject.transform.position.z );
		camPos = Camera.main.WorldToViewportPoint( pos );
		camPos.z = 0.0f;
		camPos = BattleMgr.s_Instance.goodsInfo.transform.parent.GetComponentInChildren<Camera>().ViewportToWorldPoint(camPos);
		// The gauge sits one unit toward the side the caster faces (left when forward.x is
		// negative) and half a unit above.
		float offset = 1.0f;
		if (charObj.transform.forward.x < 0)
			offset = -1.0f;
		
		gageObj.transform.position = new Vector3(camPos.x + offset, camPos.y + 0.5f, camPos.z);


		// 대사 출력.
		EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 20 );
		EpicTales.s_Instance.m_audioBoxMgr.SetAHPFControl(3.0f, 2.0f);
		
		// Mutes every unit's sound player except the caster's and skips null entries; OnDisable
		// reverses this.
		for( int i=0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
		{
			if(BattleMgr.s_Instance.arrPlayerList[i] == null)
				continue;

			if(BattleMgr.s_Instance.arrPlayerList[i] == obj)
				continue;

			if( BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer != null )
				BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer.SoundMute(true);
		}
		
		for( int i=0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
		{
			if(BattleMgr.s_Instance.arrMonsterList[i] == null)
				continue;
			
			if(BattleMgr.s_Instance.arrMonsterList[i] == obj)
				continue;
			
			if( BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer != null )
				BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer.SoundMute(true);
		}
		
		// The description shows only when the player can interact, which is the same test
		// InitFinalTime uses, minus AutoCritical.
		if( charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena ) {
			descObj.SetActive( true );
		}
		
		EpicTales.s_Instance.m_audioBoxMgr.HitSoundMute(true);
		
		gameObject.SetActive ( true );
	}

	/// <summary>
	/// Interactive players (not arena, no AutoCritical) get slow motion and a full 1.0-second
	/// window. Everyone else starts at 0.2, which the first advancing frame in Update turns into a
	/// miss resolved through HeroBattle.
	/// </summary>
	public void InitFinalTime()
	{
		if( charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena && EpicTales.s_Instance.PaidBuff.AutoCritical == false ) {
			Time.timeScale = 0.2f;	
			finalTime = 1.0f;
		} else {
			finalTime = 0.2f;
		}
		finalSkill = true;
        isClick = false;
		// The fail marker shows at the start for players outside arena, even with AutoCritical;
		// Update swaps in the other markers as the ring shrinks.
		if( charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena ) {
			magicFail.SetActive ( true );
		}
		magicMax.SetActive( false );
		magicTMax.SetActive( false );
		if( charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena  && EpicTales.s_Instance.PaidBuff.AutoCritical == false) {
			magicCircle.SetActive( true );
			magicRing.transform.localScale = originRing;
		} else {
			// A zero ring keeps non-interactive casters out of the tap grading bands.
			magicRing.transform.localScale = originRing * 0;
		}

        bMagicHide = false;
        bMagicFail = false;

		// 효과음 추가.
		EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 21, -1, false );
	}

	/// <summary>
	/// Grades a tap by the ring's scale. (0, 0.2] gives text 6068 and maxRatio 100 with
	/// ShakeCamera(true), and (0.2, 0.4] gives 6067 and 50. Anything else gives the fail text and
	/// 0, including a tap before finalTime reaches 0.36. A tap at finalTime 0.3 gives scale 0.25,
	/// the middle grade. maxBgSpr needs at least three sprites.
	/// </summary>
	public void OnClick()
	{
		// 히어로 배틀하고 강제 마비생성시엔 클릭 금지.
		if( charObj.IsMonster() || EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.PaidBuff.AutoCritical == true ) {
			return;
		}
		// Only one tap per activation counts, and only during the first phase while the skill
		// runs.
		if( bFirstTime == false || finalSkill == false || isClick == true )
			return ;
		
		isClick = true;
		// The circle hides at once, and Update stops shrinking the ring because isClick is now
		// set.
		magicCircle.SetActive( false );
		if( magicRing.transform.localScale.x <= 0.2f ) {
			if( magicRing.transform.localScale.x > 0.0f ) {
				BattleMgr.s_Instance.skillNamePanel.SetActive(false);

				maxText.text = Translation.GetStr( 6068 );
                maxText.color = new Color( 232 / 255.0f, 77 / 255.0f, 255 / 255.0f );
				maxText.gameObject.SetActive( true );

				maxBg.sprite = maxBgSpr[ 2 ];
				maxBg.gameObject.SetActive (true);
				maxBg2.sprite = maxBgSpr[ 2 ];
				maxBg2.gameObject.SetActive(true);

				sSkillEffText = Translation.GetStr( 6068 );

				charObj.maxRatio = 100.0f;
				
				BattleMgr.s_Instance.ShakeCamera ( true );
				
				EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 23, -1, false );

				return ;
			}
		}
		else if( magicRing.transform.localScale.x <= 0.4f ) {
			if( magicRing.transform.localScale.x > 0.2f ) {
				BattleMgr.s_Instance.skillNamePanel.SetActive(false);
				maxText.text = Translation.GetStr( 6067 );
                maxText.color = new Color( 0 / 255.0f, 240 / 255.0f, 255 / 255.0f );
				maxText.gameObject.SetActive( true );

				maxBg.sprite = maxBgSpr[1];
				maxBg.gameObject.SetActive (true);
				maxBg2.sprite = maxBgSpr[1];
				maxBg2.gameObject.SetActive(true);

				sSkillEffText = Translation.GetStr( 6067 );

				charObj.maxRatio = 50.0f;

				BattleMgr.s_Instance.ShakeCamera ( false );
				
				EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 22, -1, false );

				return ;

			}
		}

		// Fallback for scales above 0.4 or exactly 0, with the same text, colour and sprite as
		// Update's miss branch.
		BattleMgr.s_Instance.skillNamePanel.SetActive(false);

		maxText.text = Translation.GetStr( 6066 );
        maxText.color = new Color(198 / 255.0f, 0 / 255.0f, 37 / 255.0f);
		maxText.gameObject.SetActive( true );

		maxBg.sprite = maxBgSpr[ 0 ];
		maxBg.gameObject.SetActive (true);
		maxBg2.sprite = maxBgSpr[0];
		maxBg2.gameObject.SetActive(true);
		sSkillEffText = Translation.GetStr( 6066 );
		charObj.maxRatio = 0.0f;
	}

	/// <summary>
	/// iRandValue is overwritten with 0 after the draw, so this takes the 6068 branch: magicTMax
	/// shown, maxRatio 100 and sound 23.
	/// </summary>
	public void HeroBattle()
	{
        int iRandValue = Random.Range(0, 2);
		iRandValue = 0;

		magicCircle.SetActive( false );

		if( iRandValue == 0 ) {
			magicTMax.SetActive( true );
			BattleMgr.s_Instance.skillNamePanel.SetActive(false);

			sSkillEffText = Translation.GetStr( 6068 );

			charObj.maxRatio = 100.0f;

			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 23, -1, false );
		}
		else {
			magicMax.SetActive( true );
			BattleMgr.s_Instance.skillNamePanel.SetActive(false);

			sSkillEffText = Translation.GetStr( 6067 );
			
			charObj.maxRatio = 50.0f;

			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound( 22, -1, false );
		}
	}
}
