/*
 * Runs a timed final-skill sequence for one character. InitMaxFinal attaches the effect to a
 * character, picks its animation clip, mutes the other characters and blanks the main camera.
 * InitFinalTime then starts a countdown that Update runs in real seconds. For an interactive
 * player the game slows to one fifth speed while a ring shrinks, and OnClick grades the tap by
 * ring scale into a maxRatio of 0, 50 or 100 on the character; other casters are graded by
 * HeroBattle. The countdown has two phases tracked by bFirstTime, after which Update hands control
 * back through BattleMgr and deactivates the object, and OnDisable resets the flags and unmutes
 * sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scene singleton reached through s_Instance; InitMaxFinal must run before InitFinalTime, because
/// the latter reads charObj.
/// </summary>
public class MaxFinalSkillMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, where a newer instance destroys the older one's component; OnDestroy clears
	/// it.
	/// </summary>
	public static MaxFinalSkillMgr s_Instance = null;

	public Animation anim;
	public GameObject magicFail;
	public GameObject magicMax;
	public GameObject magicTMax;
	public GameObject magicCircle;
	public GameObject magicRing;
	public GameObject maxDescObj;
	public GameObject descObj;
	public Text maxText;
	public Image maxBg;
	public Image maxBg2;
	public GameObject maxPerObj;
	public Text maxPerText;
	public Image maxPerBg;
	public Text skillName;
	public Sprite[] maxBgSpr;
	public Sprite[] maxPerSpr;
	public Text maxDescText;

	/// <summary>
	/// Names of every state in anim, collected in Start so InitMaxFinal can pick a clip by the
	/// character's finalAniNum.
	/// </summary>
	List<string> clipNames = new List<string>();

	private CharObj charObj;
	/// <summary>
	/// True while the countdown runs; until InitFinalTime sets it, Update only keeps the effect on
	/// the character.
	/// </summary>
	public bool finalSkill = false;
	/// <summary>
	/// Set once the player taps in the first phase; it stops the ring from shrinking further and
	/// skips the automatic fail branch.
	/// </summary>
	private bool isClick = false;
	/// <summary>
	/// Gate for OnClick. It starts false only for tutorial heroes 101 and 201 with bTutoSkill, so
	/// their tap is ignored until Update pauses the game at the right ring size.
	/// </summary>
	private bool isTutoClick = false;

	/// <summary>
	/// Seconds left in the current phase, counted in real time rather than scaled time.
	/// </summary>
	private float finalTime = 1.0f;

	Vector3 originRing = new Vector3(1, 1, 1);

	/// <summary>
	/// True during the first (ring) phase, false during the 0.5 s follow-up phase.
	/// </summary>
	private bool bFirstTime = true;

	/// <summary>
	/// One-shot guards so the hide and fail branches in Update act only once per sequence.
	/// </summary>
	private bool bMagicHide = false;
	private bool bMagicFail = false;

	public GuideAnimation tutorialFrame;


    void Awake()
	{
		// DestroyImmediate here removes only the previous MaxFinalSkillMgr component, not its
		// GameObject.
		if (s_Instance)
			DestroyImmediate(s_Instance);

		s_Instance = this;

		// All effect and result widgets start hidden; InitFinalTime and OnClick turn on the ones
		// needed.
		magicFail.SetActive(false);
		magicMax.SetActive(false);
		magicTMax.SetActive(false);
		magicCircle.SetActive(false);
		maxDescObj.SetActive(false);
		maxText.gameObject.SetActive(false);
		maxBg.gameObject.SetActive(false);
		maxBg2.gameObject.SetActive(false);
		maxPerObj.SetActive(false);

		bMagicHide = false;
		bMagicFail = false;
	}

	void OnDestroy()
	{
		s_Instance = null;
	}

	void OnDisable()
	{
		// A dead character is skipped, so only a living caster has its tutorial skill flag
		// cleared.
		if (charObj != null && !charObj.IsDead())
		{
			charObj.bTutoSkill = false;
		}

		// 변수들 다시 초기화
		bFirstTime = true;
		finalSkill = false;
		isClick = false;
		isTutoClick = false;

		magicFail.SetActive(false);
		magicMax.SetActive(false);
		magicTMax.SetActive(false);
		magicCircle.SetActive(false);
		maxDescObj.SetActive(false);
		maxText.gameObject.SetActive(false);
		maxBg.gameObject.SetActive(false);
		maxBg2.gameObject.SetActive(false);
		maxPerObj.SetActive(false);
		descObj.SetActive(false);

		bMagicHide = false;
		bMagicFail = false;

		// Undoes the mutes from InitMaxFinal whether the sequence ended normally or the object was
		// disabled early; unlike there, the caster is included too.
		if (BattleMgr.s_Instance != null)
		{
			for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
			{
				if (BattleMgr.s_Instance.arrPlayerList[i] == null)
					continue;

				if (BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer != null)
					BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer.SoundMute(false);
			}

			for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
			{
				if (BattleMgr.s_Instance.arrMonsterList[i] == null)
					continue;
				
				if (BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer != null)
					BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer.SoundMute(false);
			}
		}

		// Pairs with HitSoundMute(true) at the end of InitMaxFinal.
		EpicTales.s_Instance.m_audioBoxMgr.HitSoundMute(false);
	}

	// Use this for initialization
	void Start ()
	{
		// Iterating an Animation yields its AnimationState entries, and their order becomes the
		// index space for finalAniNum.
		foreach (AnimationState state in anim)
		{
			clipNames.Add(state.name);
		}

		// Stays inactive until InitMaxFinal activates it.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		if (charObj != null)
		{
			// Runs even when finalSkill is false, so the effect keeps sitting on the caster.
			gameObject.transform.position = charObj.gameObject.transform.position;
			gameObject.transform.rotation = charObj.gameObject.transform.rotation;
		}

		if (!finalSkill)
			return;

		// While CheckGameState fails, the countdown halts; slowed or paused time returns to 1, but
		// a speed above 1 is left alone.
		if (BattleMgr.s_Instance != null && !BattleMgr.s_Instance.CheckGameState())
		{
			if (Time.timeScale <= 1.0f)
				Time.timeScale = 1.0f;

			return;
		}


		// Time.deltaTime is already scaled by timeScale, so dividing recovers real seconds: at
		// timeScale 0.2 a 0.02 s scaled step removes 0.1 s. At timeScale 0 (tutorial pause) the
		// countdown stops.
		if (Time.timeScale > 0)
			finalTime -= Time.deltaTime / Time.timeScale;

		// Shrinks the ring over the last 0.4 real seconds of the first phase with scale =
		// (finalTime - 0.2) / 0.4, so finalTime 0.6 gives 1, 0.4 gives 0.5, 0.36 gives 0.4 and
		// 0.28 gives 0.2.
		if (charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena && !isClick && bFirstTime && finalTime <= 0.6f && finalTime >= 0.2f)
		{
			magicRing.transform.localScale = originRing * ((finalTime - 0.2f) / 0.4f);

			// Scale 0.2 or less (finalTime 0.28 down to 0.2) is the 100% window that OnClick
			// checks; the tutorial for hero 101 freezes here and enables the tap.
			if (magicRing.transform.localScale.x <= 0.2f)
			{
				magicFail.SetActive(false);
				magicMax.SetActive(false);
				magicTMax.SetActive(true);

				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 101 && charObj.bTutoSkill)
				{
					isTutoClick = true;
					Time.timeScale = 0f;
				}
			}

			else if (magicRing.transform.localScale.x <= 0.4f)
			{
				// Scale in (0.2, 0.4] (finalTime 0.36 down to 0.28) is the 50% window; the
				// tutorial for hero 201 freezes here instead.
				magicFail.SetActive(false);
				magicMax.SetActive(true);
				magicTMax.SetActive(false);

				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 201 && charObj.bTutoSkill)
				{
					isTutoClick = true;
					Time.timeScale = 0f;
				}
			}
		}

		// 1초 정도 끝나면 일단 광역 스킬 종료
		if (finalTime <= 0)
		{
			// The end of the first phase starts a 0.5 s second phase at normal speed; the end of
			// the second phase tears everything down.
			if (bFirstTime)
			{
				bFirstTime = false;
				finalTime = 0.5f;
				Time.timeScale = 1.0f;

				magicCircle.SetActive(false);
				maxDescObj.SetActive(false);
			}

			else
			{
				// Flags return to idle so a later InitFinalTime starts clean; the SetActive(false)
				// below also triggers OnDisable, which repeats this reset and unmutes sounds.
				bFirstTime = true;
				finalSkill = false;
				isClick = false;
				isTutoClick = false;

                BattleMgr.s_Instance.beforeSpeedBattle();
				charObj.FinalAnimation(1, false, true);

				maxText.gameObject.SetActive(false);
				maxBg.gameObject.SetActive(false);
				maxBg2.gameObject.SetActive(false);
				maxPerObj.SetActive(false);
				descObj.SetActive(false);
				// Mask 1 renders layer 0 again after InitMaxFinal set the mask to 0.
				Camera.main.cullingMask = 1;
				gameObject.SetActive(false);
			}
		}

		else if (!isClick && bFirstTime && finalTime < 0.2f)
		{
			// Reached when the first phase drops under 0.2 s with no tap; bMagicFail makes it run
			// once.
			if (bMagicFail)
				return;

			// 마법 숨기기
			bMagicFail = true;

			magicRing.transform.localScale = originRing * 0;

			// Monster, arena or AutoCritical casters are graded by HeroBattle instead of failing.
			// InitFinalTime gives them finalTime 0.2, so their first counted frame lands here.
			if(charObj.IsMonster() || EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.PaidBuff.AutoCritical)
			{
				HeroBattle();
				return;
			}

			// A missed timing shows the failure result and sets maxRatio to 0, the same outcome as
			// tapping outside the ring windows in OnClick.
			magicFail.SetActive(true);
			magicMax.SetActive(false);
			magicTMax.SetActive(false);

			magicCircle.SetActive(false);
			maxDescObj.SetActive(false);

			maxText.text = Translation.GetStr(6066);
			maxText.color = new Color(198f / 255f, 0f / 255f, 37f / 255f);
			maxText.gameObject.SetActive(true);

			maxBg.sprite = maxBgSpr[0];
			maxBg.gameObject.SetActive(true);

			maxBg2.sprite = maxBgSpr[0];
			maxBg2.gameObject.SetActive(true);

			maxPerObj.SetActive(false);
			descObj.SetActive(false);

			charObj.maxRatio = 0f;
		}

		else if (!bFirstTime && finalTime <= 0.3f)
		{
			// Runs once, 0.2 s into the 0.5 s second phase, and clears every effect and result
			// widget before teardown.
			if (bMagicHide)
				return;

			// 마법 숨기기
			bMagicHide = true;

			magicFail.SetActive(false);
			magicMax.SetActive(false);
			magicTMax.SetActive(false);

			maxText.gameObject.SetActive(false);
			maxBg.gameObject.SetActive(false);
			maxBg2.gameObject.SetActive(false);
			maxPerObj.SetActive(false);
			descObj.SetActive(false);
		}
	}

	public void InitMaxFinal(CharObj obj)
	{
		// An out-of-range finalAniNum, whether negative or past the clip count, falls back to the
		// first clip.
		if (clipNames.Count <= obj.finalAniNum || obj.finalAniNum < 0)
		{
			anim.clip = anim.GetClip(clipNames[0]);
		}
		else
		{
			anim.clip = anim.GetClip(clipNames[obj.finalAniNum]);
		}

		// Both the rest of this method and InitFinalTime dereference charObj.
		charObj = obj;
		charObj.SpecialAnimation();

		gameObject.transform.position = obj.gameObject.transform.position;
		gameObject.transform.rotation = obj.gameObject.transform.rotation;

		skillName.text = Translation.GetStr(charObj.baseObj.GetSkill(eSkillType.FINAL).m_iSkillNameID);

		EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(20); 
		EpicTales.s_Instance.m_audioBoxMgr.SetAHPFControl(3.0f, 2.0f);

        // Every other character's sound player is muted, skipping null entries and the caster,
        // until OnDisable unmutes them.
        for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
        {
            if (BattleMgr.s_Instance.arrPlayerList[i] == null)
                continue;
            
            if (BattleMgr.s_Instance.arrPlayerList[i] == obj)
                continue;
			
			if (BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer != null)
				BattleMgr.s_Instance.arrPlayerList[i].m_SoundPlayer.SoundMute(true);
        }

        for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
        {
            if (BattleMgr.s_Instance.arrMonsterList[i] == null)
                continue;
            
            if (BattleMgr.s_Instance.arrMonsterList[i] == obj)
                continue;
			
			if (BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer != null)
				BattleMgr.s_Instance.arrMonsterList[i].m_SoundPlayer.SoundMute(true);
        }

		// A player caster shows its dialogue from heroElementDic keyed by m_iVnum, which must
		// contain that key or the indexer throws; the extra description is left out in the arena.
		if (charObj.IsPlayer())
		{
			maxDescText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[charObj.m_iVnum].finalDialogueID);
			maxDescObj.SetActive(true);

			if (EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena)
				descObj.SetActive(true);
		}

        // Tutorial heroes 101 and 201 with bTutoSkill get a guide frame, which OnClick hides once
        // they tap in their window.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 101 && charObj.bTutoSkill)
        {
            tutorialFrame.SetText(Translation.GetStr(382));
            tutorialFrame.gameObject.SetActive(true);
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 201 && charObj.bTutoSkill)
        {
            tutorialFrame.SetText(Translation.GetStr(383));
            tutorialFrame.gameObject.SetActive(true);
        }

		EpicTales.s_Instance.m_audioBoxMgr.HitSoundMute(true);

		// A culling mask of 0 makes the main camera render no layers while the effect plays.
		Camera.main.cullingMask = 0;
		gameObject.SetActive(true);
	}

	public void InitFinalTime()
	{
		// The interactive case slows the game to one fifth speed and allows 1 real second, leaving
		// 0.4 s of ring; every other case gets 0.2 s and goes straight to automatic grading.
		if (charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena && !EpicTales.s_Instance.PaidBuff.AutoCritical)
		{
			Time.timeScale = 1.0f * 0.2f;
			finalTime = 1.0f;
		}

		else
		{
			finalTime = 0.2f;
		}

		finalSkill = true;
		isClick = false;

		// Tutorial heroes 101 and 201 cannot tap until Update pauses them in their window;
		// everyone else can tap at once.
		if ((EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial) && (charObj.m_iVnum == 101 || (charObj.m_iVnum == 201)) && charObj.bTutoSkill)
		{
			isTutoClick = false;
		}

		else
		{
			isTutoClick = true;
		}

        // For players outside the arena, AutoCritical included, the failure marker starts visible;
        // Update swaps it for magicMax or magicTMax as the ring shrinks.
        if (charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena)
            magicFail.SetActive(true);

		magicMax.SetActive(false);
		magicTMax.SetActive(false);

		// A full-size ring starts the shrink; scale 0 lies outside both of OnClick's windows.
		if (charObj.IsPlayer() && EpicTales.s_Instance.stageInfo.stageType != eStageType.Arena && !EpicTales.s_Instance.PaidBuff.AutoCritical)
		{
			magicCircle.SetActive(true);

			magicRing.transform.localScale = originRing;
		}

		else
		{
			magicRing.transform.localScale = originRing * 0;
		}

		bMagicHide = false;
		bMagicFail = false;


		EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(21);
	}

	/// <summary>
	/// Grades one tap by the ring's current scale. It ignores monsters, the arena, AutoCritical,
	/// taps before the tutorial pause and taps outside a running first phase.
	/// </summary>
	public void OnClick()
	{
		if(charObj.IsMonster() || EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.PaidBuff.AutoCritical)
			return;

		if (!isTutoClick)
			return;
		if (!bFirstTime || !finalSkill)
			return;
		if (isClick)
			return;

		isClick = true;

		magicCircle.SetActive(false);
		maxDescObj.SetActive(false);

		// Scale in (0, 0.2] gives maxRatio 100, and the lower bound excludes the zero scale left
		// after a fail. In the tutorial, tapping here ends the pause and resumes slow motion.
		if (magicRing.transform.localScale.x <= 0.2f && magicRing.transform.localScale.x > 0.0f)
		{
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 101 && charObj.bTutoSkill)
			{
				tutorialFrame.gameObject.SetActive(false);
				Time.timeScale = 0.2f;
			}
			
			maxText.text = Translation.GetStr(6068);
			maxText.color = new Color(232f / 255f, 77f / 255f, 255f / 255f);
			maxText.gameObject.SetActive(true);
			
			maxBg.sprite = maxBgSpr[2];
			maxBg.gameObject.SetActive(true);
			
			maxBg2.sprite = maxBgSpr[2];
			maxBg2.gameObject.SetActive(true);
			
			maxPerText.text = string.Format(Translation.GetStr(6069), 100f);
			maxPerBg.sprite = maxPerSpr[1];
			maxPerObj.SetActive(true);
			
			charObj.maxRatio = 100f;
			
			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(23);
		}

		else if (magicRing.transform.localScale.x <= 0.4f && magicRing.transform.localScale.x > 0.2f)
		{
			// Scale in (0.2, 0.4] gives maxRatio 50, and the tutorial for hero 201 resumes from
			// its pause here.
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && charObj.m_iVnum == 201 && charObj.bTutoSkill)
			{
				tutorialFrame.gameObject.SetActive(false);
				Time.timeScale = 0.2f;
			}
			
			maxText.text = Translation.GetStr(6067);
			maxText.color = new Color(0f / 255f, 240f / 255f, 255f / 255f);
			maxText.gameObject.SetActive(true);
			
			maxBg.sprite = maxBgSpr[1];
			maxBg.gameObject.SetActive(true);
			
			maxBg2.sprite = maxBgSpr[1];
			maxBg2.gameObject.SetActive(true);
			
			maxPerText.text = string.Format(Translation.GetStr(6069), 50);
			maxPerBg.sprite = maxPerSpr[0];
			maxPerObj.SetActive(true);
			
			charObj.maxRatio = 50f;
			
			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(22);
		}

		else
		{
			// Any other scale, including a tap while the ring is still above 0.4, counts as a
			// failure with maxRatio 0.
			maxText.text = Translation.GetStr(6066);
			maxText.color = new Color(198f / 255f, 0f / 255f, 37f / 255f);
			maxText.gameObject.SetActive(true);

			maxBg.sprite = maxBgSpr[0];
			maxBg.gameObject.SetActive(true);
			
			maxBg2.sprite = maxBgSpr[0];
			maxBg2.gameObject.SetActive(true);
			
			maxPerObj.SetActive(false);
			
			charObj.maxRatio = 0f;
		}
	}


	// No Touch Hero Battle
	public void HeroBattle()
	{
		int iRand = UnityEngine.Random.Range(0, 2);

		iRand = 0;

		// Called from Update for casters that cannot tap; it hides the ring prompt and sets the
		// result directly.
		magicCircle.SetActive(false);
		maxDescObj.SetActive(false);

		// This branch shows the same result as the best tap in OnClick, with the magicTMax effect,
		// and sets maxRatio to 100.
		if (iRand == 0)
		{
			magicTMax.SetActive(true);

			maxText.text = Translation.GetStr(6068);
			maxText.color = new Color(232f / 255f, 77f / 255f, 255f / 255f);
			maxText.gameObject.SetActive(true);
			
			maxBg.sprite = maxBgSpr[2];
			maxBg.gameObject.SetActive(true);
			
			maxBg2.sprite = maxBgSpr[2];
			maxBg2.gameObject.SetActive(true);
			
			maxPerText.text = string.Format(Translation.GetStr(6069), 100);
			maxPerBg.sprite = maxPerSpr[1];
			maxPerObj.SetActive(true);
			
			charObj.maxRatio = 100f;
			
			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(23);
		}

		else
		{
			magicMax.SetActive(true);

			maxText.text = Translation.GetStr(6067);
			maxText.color = new Color(0f / 255f, 240f / 255f, 255f / 255f);
			maxText.gameObject.SetActive(true);
			
			maxBg.sprite = maxBgSpr[1];
			maxBg.gameObject.SetActive(true);
			
			maxBg2.sprite = maxBgSpr[1];
			maxBg2.gameObject.SetActive(true);
			
			maxPerText.text = string.Format(Translation.GetStr(6069), 50);
			maxPerBg.sprite = maxPerSpr[0];
			maxPerObj.SetActive(true);
			
			charObj.maxRatio = 50f;
			
			EpicTales.s_Instance.m_audioBoxMgr.PlayFinalSound(22);
		}
	}
}
