/*
 * Plays an opening sequence in steps. Story lines first fade in, stay and fade out over narration,
 * then a movie plays, then closing lines fade in and out before a splash screen and a switch to
 * TutorialScene. SettingStart resets the state. Update then fades out the black cover through
 * BlackBg, which sets mb_Update so that ViewStory starts timing the lines. CheckStory moves to the
 * next line or the next step, and ViewStory, the skip handlers and LoadMovie all call it.
 * mf_AniFrame is shared by the cover fade and the line fades, so BlackBg zeroes it before handing
 * over.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Locus.NetMessage;

public class GameStory : MonoBehaviour {
	public AudioSource	m_Narration;
	/// <summary>
	/// NarrationInit indexes this by mi_StoryStep, so it needs at least as many entries as
	/// ms_StoryMsg.
	/// </summary>
	public PathAudioClip[]	m_NarrationClip;

	/// <summary>
	/// One object per GameStoryStep; only the entry whose index equals (int)m_Step stays active,
	/// and null entries are skipped.
	/// </summary>
	public GameObject[] mg_GameStap;

	/// <summary>
	/// Indexed by (int)m_Step - 1, so the step at index zero has no entry here; while the current
	/// entry's alpha is above 0.1, skip clicks are ignored.
	/// </summary>
	public Image[] mi_GameStapBlackBG;
	public GameObject mg_AllSkipBtn;

	public Image	mi_BlackBG;
	public Text		mt_Story;
	/// <summary>
	/// Seconds for each line phase, copied into mf_Time by SettingStart; a value of 0 divides to
	/// infinity in ViewStory, so that phase ends on its first frame.
	/// </summary>
	public float	mf_FadeInTime	= 0.0f;
	public float	mf_StayTime		= 0.0f;
	public float	mf_FadeOutTime	= 0.0f;
	public float[]	mf_AfterTime	= new float[3];

	public string[] ms_StoryMsg;
	public int[] ms_StoryMsgID;

	float[]	mf_Time			= new float[3];
	float	mf_BlackBGStayTime  = 1.0f;
	float	mf_BlackBGFadeOutTime = 1.0f;

	public Text		mt_AfterStory;
	public string[] ms_AfterStoryMsg;
	public int[] ms_AfterStoryMsgID;

	public GameObject mg_SunShineObj;
	public GameObject mg_SummonBookObj;

	LogoManager		m_LogoManager;

	int				mi_StoryStep	= 0;
	int				mi_StoryMaxStep = 0;

	/// <summary>
	/// False while the cover fades; BlackBg sets it when the fade ends, and CheckStory clears it
	/// when the lines run out, which also stops ViewStory.
	/// </summary>
	bool			mb_Update		= false;

	LogoTimeState_E m_AniState		= LogoTimeState_E.FadeIn;
	float			mf_AniFrame     = 0.0f;
	float			mf_BlackBGFrame = 0.0f;

	GameStoryStep	m_Step;

	GameObject sunShineObj;
	GameObject summonBookObj;

	/// <summary>
	/// Raised by a skip click during the closing lines and consumed by StepOtherStory on its next
	/// frame.
	/// </summary>
	bool			bOtherNext		= false;
	bool			bNarration		= false;

	void Start() {
		sunShineObj = (GameObject)Instantiate(mg_SunShineObj);
	}

	/// <summary>
	/// In the closing step a click only raises bOtherNext for the running coroutine; in other steps
	/// CheckStory shows the next line or ends the step.
	/// </summary>
	public void ClickStoryStepSkip() {
		if( (int)m_Step - 1 >= 0 )
		{
			if( mi_GameStapBlackBG[(int)m_Step - 1].color.a > 0.1f )
			{
				return;
			}

			if( m_Step == GameStoryStep.OtherStory )
			{
				bOtherNext = true;
				return;
			}
		}

		CheckStory();
	}

	/// <summary>
	/// Jumping to the last index makes CheckStory take its end-of-lines branch at once: with 5
	/// lines mi_StoryStep becomes 4, and 4 + 1 &gt;= 5.
	/// </summary>
	public void ClickAllSkip() {
		if( m_Step == GameStoryStep.Story )
		{
			mi_StoryStep = mi_StoryMaxStep - 1;
			CheckStory();
			return;
		}

		StartCoroutine("LoadMovie");
	}

	IEnumerator LoadMovie() {
		DBG.Log("something1");
		yield return new WaitForSeconds(0.3f);

		ShowMovie();

		yield return new WaitForEndOfFrame();

		CheckStory();
	}

	void ShowMovie() {
		Handheld.PlayFullScreenMovie("file:///"+RootSingleTone.s_Instance.persistantPath+"/full.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}

	public void SettingStart() {
		m_Step = GameStoryStep.Story;
		ShowNowStoryStep();

		mi_StoryStep	= 0;
		mi_StoryMaxStep = ms_StoryMsg.Length;

		mf_Time[0] = mf_FadeInTime;
		mf_Time[1] = mf_StayTime;
		mf_Time[2] = mf_FadeOutTime;

		AniInit();
		mf_BlackBGFrame = 0.0f;
	}

	/// <summary>
	/// Leaves only the current step's object active, then starts the closing-lines coroutine for
	/// OtherStory, or the cover fade for any other step past index zero.
	/// </summary>
	void ShowNowStoryStep() {
		for(int n=0;n<mg_GameStap.Length;++n)
		{
			if( mg_GameStap[n] == null )
			{
				continue;
			}

			if( n == (int)m_Step )
			{
				mg_GameStap[n].SetActive(true);
			}
			else
			{
				mg_GameStap[n].SetActive(false);
			}
		}

		if( m_Step == GameStoryStep.OtherStory )
		{
			StartCoroutine("StepOtherStory");
			return;
		}
		else if( (int)m_Step > 0 )
		{
			StartCoroutine("StepBg");
		}
	}

	IEnumerator StepBg() {
		yield return new WaitForSeconds(1f);

		mi_GameStapBlackBG[(int)m_Step-1].GetComponent<UIFadeFX>().enabled = true;

		if( m_Step == GameStoryStep.MagicBook )
		{
			StartCoroutine("SummonBook");
		}
	}

	IEnumerator SummonBook() {
		summonBookObj = (GameObject)GameObject.Instantiate(mg_SummonBookObj);
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound.FX_BOOK);

		// Polls each frame until the book object is destroyed (Unity's == null is true after
		// Destroy), then advances as a skip click would.
		while(true)
		{
			yield return null;
			if( summonBookObj == null ) break;
		}

		ClickStoryStepSkip();
	}

	IEnumerator StepOtherStory() {
		// Raises the AHPF cutoff to at least maxHighCutoffFrequency and lowers ALPF to at most
		// minLowCutoffFrequency; CheckStory sets minHigh and maxLow again when the lines end.
		if( EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency < EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency)
			EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency;
		
		if( EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency > EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency)
			EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency;
		
		mt_AfterStory.text = string.Empty;
		yield return new WaitForSeconds(1f);

		mi_GameStapBlackBG[(int)m_Step-1].GetComponent<UIFadeFX>().enabled = true;

		int nCnt = 0;
		mt_AfterStory.color = new Color(1, 1, 1, 0);
		string msg			= Translation.GetStr(ms_AfterStoryMsgID[nCnt]);
		if( string.IsNullOrEmpty(msg) ) msg = ms_AfterStoryMsg[nCnt];
		mt_AfterStory.text = msg;


		float fOtherTime = 0.0f;
		LogoTimeState_E m_asAniState = LogoTimeState_E.FadeIn;

		while(true)
		{
			yield return null;

			// Adds the share of the phase's duration that has elapsed, so the value reaches 1
			// after that many seconds; with mf_AfterTime[0] = 2 and 0.02 s frames, alpha rises
			// 0.01 per frame over 100 frames.
			fOtherTime += Time.deltaTime / mf_AfterTime[(int)m_asAniState];

			switch(m_asAniState)
			{
			case LogoTimeState_E.FadeIn:
				mt_AfterStory.color = new Color(1, 1, 1, fOtherTime);
				break;
			case LogoTimeState_E.Stay:
				break;
			case LogoTimeState_E.FadeOut:
				mt_AfterStory.color = new Color(1, 1, 1, 1 - fOtherTime);
				break;
			}
			
			if( fOtherTime >= 1.0f || bOtherNext )
			{
				// A skip jumps straight to the next line whatever the phase; after the last line
				// it hides the text and leaves the loop.
				if( bOtherNext )
				{
					bOtherNext = false;
					nCnt++;

					if( ms_AfterStoryMsg.Length == nCnt )
					{
						mt_AfterStory.color = new Color(1, 1, 1, 0);
						break;
					}

					m_asAniState = LogoTimeState_E.FadeIn;
					fOtherTime = 0.0f;
					
					msg			= Translation.GetStr(ms_AfterStoryMsgID[nCnt]);
					if( string.IsNullOrEmpty(msg) ) msg = ms_AfterStoryMsg[nCnt];
					mt_AfterStory.text = msg;

					mt_AfterStory.color = new Color(1, 1, 1, 0);
					continue;
				}


				fOtherTime = 0.0f;
				m_asAniState++;

				if( m_asAniState == LogoTimeState_E.Max )
				{
					nCnt++;

					if( ms_AfterStoryMsg.Length == nCnt )
					{
						break;
					}

					m_asAniState = LogoTimeState_E.FadeIn;
					msg			= Translation.GetStr(ms_AfterStoryMsgID[nCnt]);
					if( string.IsNullOrEmpty(msg) ) msg = ms_AfterStoryMsg[nCnt];
					mt_AfterStory.text = msg;

					mt_AfterStory.color = new Color(1, 1, 1, 0);
					continue;
				}
			}
		}

		EpicTales.s_Instance.splashScreen.ShowSplash(true);

		SceneManager.s_Instance.ChangeScene("TutorialScene");
	}

	void Update() {
        BlackBg();

        if ( !mb_Update)
		{
			return;
		}

		ViewStory();
	}

	/// <summary>
	/// Runs only while the lines are stopped and the cover is active: it waits mf_BlackBGStayTime
	/// seconds, then lowers alpha over mf_BlackBGFadeOutTime, so 1 s each gives 2 s before the
	/// first line.
	/// </summary>
	void BlackBg() {
		if( mb_Update )
		{
			return;
		}
        
        if (mi_BlackBG.gameObject.activeSelf == false)
        {
            return;
        }

        mf_BlackBGFrame += Time.deltaTime;
		if( mf_BlackBGFrame >= mf_BlackBGStayTime )
		{
			mf_AniFrame += Time.deltaTime / mf_BlackBGFadeOutTime;
			mi_BlackBG.color = new Color(0, 0, 0, 1 - mf_AniFrame);
			if( mf_AniFrame >= 1.0f )
			{
				mf_AniFrame = 0.0f;
				mb_Update = true;
				mi_BlackBG.gameObject.SetActive(false);
			}
		}
	}

	void ViewStory() {
		mf_AniFrame += Time.deltaTime / mf_Time[(int)m_AniState];

		switch(m_AniState)
		{
		case LogoTimeState_E.FadeIn:
			if( !bNarration )
			{
				bNarration = true;
				NarrationInit();
			}

			mt_Story.color = new Color(1, 1, 1, mf_AniFrame);
			break;
		case LogoTimeState_E.Stay:
			break;
		case LogoTimeState_E.FadeOut:
			mt_Story.color = new Color(1, 1, 1, 1 - mf_AniFrame);
			break;
		}
		
		if( mf_AniFrame >= 1.0f )
		{
			mf_AniFrame = 0.0f;
			m_AniState++;

			if( m_AniState == LogoTimeState_E.Max )
			{
				CheckStory();
			}
		}
	}

	void CheckStory() {
		// True on the last line, such as index 2 of 3 lines.
		if( mi_StoryStep + 1 >= mi_StoryMaxStep )
		{
			if( EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency > EpicTales.s_Instance.m_audioBoxMgr.minHighCutoffFrequency )
			{
				if( m_Narration.isPlaying )
					m_Narration.Stop();

				EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minHighCutoffFrequency;
			}

			if( EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency < EpicTales.s_Instance.m_audioBoxMgr.maxLowCutoffFrequency)
				EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxLowCutoffFrequency;

			mb_Update = false;
			// The step before MagicBook goes to the movie without ShowNowStoryStep and activates
			// the step objects here. After the movie, LoadMovie calls this method again; because
			// m_Step is then MagicBook, the else branch runs and opens the next step.
			if( m_Step + 1 == GameStoryStep.MagicBook )
			{
				m_Step++;

				for(int n=0;n<mg_GameStap.Length;++n)
				{
					if( mg_GameStap[n] == null )
					{
						continue;
					}
						
					if( n == (int)m_Step )
					{
						mg_GameStap[n].SetActive(true);
					}
					else
					{
						mg_GameStap[n].SetActive(false);
					}
				}

				StartCoroutine("LoadMovie");
			}
			else
			{
				m_Step++;
				ShowNowStoryStep();
				Destroy(sunShineObj);
			}
			return;
		}

		mi_StoryStep++;
		AniInit();
	}

	void AniInit() {
		m_AniState		= LogoTimeState_E.FadeIn;
		mf_AniFrame     = 0.0f;

		string msg = Translation.GetStr(ms_StoryMsgID[mi_StoryStep]);
		if( string.IsNullOrEmpty(msg) ) msg = ms_StoryMsg[mi_StoryStep];
		mt_Story.text = msg;

		mt_Story.color = new Color(1, 1, 1, 0);
		bNarration		= false;
	}

	/// <summary>
	/// Runs on the first fade-in frame of each line and stops any narration still playing before it
	/// plays the current line's clip.
	/// </summary>
	void NarrationInit() {
		if( EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency < EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency)
			EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency;
		
		if( EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency > EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency)
			EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency;

		if( m_Narration.isPlaying )
			m_Narration.Stop();

		m_Narration.clip = m_NarrationClip[mi_StoryStep].GetBundleValue();
		m_Narration.Play();
	}
}
