using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Logo
{
    public Sprite m_LogoSprite;    // 로고
    /// <summary>
    /// 시간
    /// </summary>
    public float mf_FadeInTime;    // 페이드인 시간
    public float mf_StayTime;
    public float mf_FadeOutTime;   // 페이드아웃 시간
    [HideInInspector]
    public float[] mf_Time = new float[3]; // 최종시간

    public bool mb_MaySkipLogo;    // 스킵가능한지

    public GameObject m_GameStory; // Story

    public Sprite msp_UseKakaoImage;
    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // Copies the inspector durations into an array indexed by the phase, so FadeIn, Stay and
        // FadeOut must cast to 0, 1 and 2 for the length of 3.
        mf_Time[(int)LogoTimeState_E.FadeIn] = mf_FadeInTime; 
        mf_Time[(int)LogoTimeState_E.Stay] = mf_StayTime;
        mf_Time[(int)LogoTimeState_E.FadeOut] = mf_FadeOutTime;

        // Replaces the sprite on this instance only when a Kakao image is set.
        if (NetworkMgr.isKakao() && msp_UseKakaoImage != null)
        {
            m_LogoSprite = msp_UseKakaoImage;
        }
    }
}

public class LogoManager : MonoBehaviour 
{
    #region VARIABLES
    /// <summary>
    /// 로고씬 매니저
    /// </summary>
    public LogoSceneManager m_LogoSceneManager;
    /// <summary>
    /// 로고 이미지
    /// </summary>
    public Image mi_LogoImage;
    public Image copyRightImage;
    public Text mt_Version;
    /// <summary>
    /// 로고 묶음
    /// </summary>
    public Logo[] m_Logos;    
    /// <summary>
    /// 인덱스
    /// </summary>
    private int mi_Index;
    /// <summary>
    /// 로고 프레임
    /// </summary>
    private float mf_LogoFrame;
    /// <summary>
    /// 로고 시간
    /// </summary>
    private float mf_LogoTime;

    /// <summary>
    /// 로고의 상태값 저장
    /// </summary>
    private LogoTimeState_E m_LogoState;
    /// <summary>
    /// 업데이트 스크립트 온오프
    /// </summary>
    private bool mb_Update;

    /// <summary>
    /// 스토리 뷰어 on/off
    /// </summary>
    private bool mb_StoryView;

#endregion

#region UNITY_FUNCTION
    /// <summary>
    /// 처음시작
    /// </summary>
    private void Awake()
    {
        mt_Version.text = string.Format("ver {0} {1}", NetworkMgr.buildVer, NetworkMgr.minorVer);

        mb_Update = true;

        mi_Index = 0;
        Init();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Init()
    {        
		// Awake starts at index 0, so m_Logos must hold at least one logo.
		m_Logos [mi_Index].Init();

        m_LogoState = LogoTimeState_E.FadeIn;
        mf_LogoFrame = 0.0f;

        mi_LogoImage.sprite = m_Logos[mi_Index].m_LogoSprite;
        // Each logo starts fully transparent so the fade-in starts from zero.
        mi_LogoImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    /// <summary>
    /// 매 프레임
    /// </summary>
    private void Update()
    {
        if (!mb_Update) { return; }
     
            ViewLogo();
    }
#endregion

#region PRIVATE_FUNCTION
    /// <summary>
    /// 로고 보여주기
    /// </summary>
    private void ViewLogo()
    {
        if (mb_StoryView) { return; }

        // Progress is normalised per phase: a 0.5 s fade at about 60 fps adds roughly 0.0167 / 0.5
        // = 0.033 per frame, so it ends after about 30 frames.
        mf_LogoFrame += Time.deltaTime / m_Logos[mi_Index].mf_Time[(int)m_LogoState];

        switch (m_LogoState)
        {
            case LogoTimeState_E.FadeIn:
                mi_LogoImage.color = Color.white * mf_LogoFrame;
                break;                
            case LogoTimeState_E.Stay:
                break;
            case LogoTimeState_E.FadeOut:
                mi_LogoImage.color = Color.white * (1.0f - mf_LogoFrame);
                break;                
        }

        if (mf_LogoFrame >= 1.0f)
        {
            mf_LogoFrame = 0.0f;
            // Advances to the next phase; after FadeOut the state becomes Max and the next logo is
            // started.
            m_LogoState = m_LogoState + 1;

            if (m_LogoState == LogoTimeState_E.Max)
            {
                CheckLogo();
            }
        }
    }
#endregion

#region PUBLIC_FUNCTION    
    public void ClickSkip()
    {
        // Skipping is allowed per logo and jumps straight to the next one, whatever phase it is
        // in.
        if (!m_Logos[mi_Index].mb_MaySkipLogo) { return; }
        
        CheckLogo();
    }

    public void CheckLogo()
    {
        mb_StoryView = false;

        if (mi_Index + 1 >= m_Logos.Length)
        {
            NextStep();
        }
        else
        {
            mi_Index++;
            Init();
        }
    }

    private void NextStep()
    {
        // Stopping Update here keeps ViewLogo from reading mf_Time with the Max state once the
        // last logo has finished.
        mb_Update = false;

        copyRightImage.gameObject.SetActive(true);
        mt_Version.gameObject.SetActive(true);

        m_LogoSceneManager.NextProcess();
    }
#endregion
}
