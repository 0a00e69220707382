/*
 * Fades the alpha of an Image, or of a Text if there is no Image, on the same GameObject. Excute
 * must run first, from OnEnable or OnDisable according to m_FXType or through ResetFX, to pick the
 * component and load the timer. Update then counts the timer down and writes an interpolated
 * alpha. FadeIn and FadeOut run once, while Twinkling swaps its endpoints and restarts each time
 * the timer expires.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIFadeFX : MonoBehaviour {

	/// <summary>
	/// The lowest alpha Update ever writes, so fades toward transparency stop at this value instead
	/// of reaching 0.
	/// </summary>
	const float MINALPHA_TWINKLE = 0.01f;
	public eUIFadeFXType m_FXType = eUIFadeFXType.Non;
	public eUIFadeFXActType m_FXActType = eUIFadeFXActType.FadeIn;
	public eUIFadeFXTweenType m_FXTweenType = eUIFadeFXTweenType.Linear;

	public float m_Time = 0.0f;
    public bool useRealTime = false;
    private float m_fActTime;

	private float m_fStart = 0.0f;
	private float m_fEnd = 0.0f;
	private Image m_Sprite = null;
	private Text m_Label = null;
	
	private bool m_bPause = false;

    private float lastRealTime;

	void OnEnable()
	{
		if( m_FXType != eUIFadeFXType.OnEnable )
			return;
		
		Excute();
	}
	
	void OnDisable()
	{
		if( m_FXType == eUIFadeFXType.OnEnable )
			return;
		
		if( m_FXType != eUIFadeFXType.OnDisable )
			return;
		
		Excute();
	}

	public void ResetFX(){
		Excute();
	}


	public void Init()
	{
		switch( m_FXActType )
		{
		case eUIFadeFXActType.FadeIn :
			m_fStart = MINALPHA_TWINKLE;
			m_fEnd = 1.0f;
			break;
			
		case eUIFadeFXActType.FadeOut :
			m_fStart = 1.0f;
			m_fEnd = MINALPHA_TWINKLE;
			
			break;	
			
		case eUIFadeFXActType.Twinkling :
			m_fStart = 1.0f;
			m_fEnd = MINALPHA_TWINKLE;
			break;
		}
        lastRealTime = TimeManager.realtimeSinceStartup;
    }
	
	public void Excute()
	{
		Init();
		
		m_Sprite = gameObject.GetComponent<Image>();
		if(m_Sprite)
		{
		}
		else
		{
			m_Label = gameObject.GetComponent<Text>();
			if(m_Label)
			{
			}
		}

		m_fActTime = m_Time;
	}
	
	void Update()
	{
		if( m_bPause == true ) return;
		
		if( CheckActiveAlpha() == false ) return;
		
		bool bProcessEnd = false; 
		
			if(m_fActTime > 0.0f)
			{
                if (useRealTime == true)
                    m_fActTime -= (TimeManager.realtimeSinceStartup - lastRealTime);
                else
				    m_fActTime -= Time.deltaTime;

                lastRealTime = TimeManager.realtimeSinceStartup;

				if(m_fActTime <= 0.0f)
				{
					m_fActTime = 0.0f;
					bProcessEnd = true;
				}
			}
		
		if(bProcessEnd)
		{
			float fValueTemp = 0.0f;
			
			switch ( m_FXActType )
			{
				case eUIFadeFXActType.FadeIn :
				case eUIFadeFXActType.FadeOut :
					break;	
					
				case eUIFadeFXActType.Twinkling :
					{
						// Twinkling swaps start and end and reloads the timer, so the fade
						// reverses every m_Time seconds, while FadeIn and FadeOut leave the timer
						// at 0.
						m_fActTime = m_Time;
						
						fValueTemp = m_fStart;
						m_fStart = m_fEnd;
						m_fEnd = fValueTemp;
					}
					break;
			}
		}
		else 
		{
			float fFade = 1.0f;
			
			switch ( m_FXTweenType )
			{
			case eUIFadeFXTweenType.Linear :
				// The ratio is 1 - remaining/m_Time and rises from 0 to 1. Once the timer sits at
				// 0, later frames keep writing the end value.
				fFade = Mathf.Lerp(m_fStart, m_fEnd, 1 - m_fActTime / m_Time );
				break;			
			case eUIFadeFXTweenType.EaseOutQuint :
				fFade = easeOutQuint(m_fStart, m_fEnd, 1 - m_fActTime / m_Time );
				break;			
			}
			
			if(fFade < MINALPHA_TWINKLE) fFade = MINALPHA_TWINKLE;
			
			SetAlpha(fFade);		
		}
	}
	
	//-----------------------------------------------------
	//! SetPause
	//-----------------------------------------------------
	public void SetPause( bool _bPause )
	{
		m_bPause = _bPause;
	}
	
	public void SetAlpha(float _fAlpha)
	{
		if(m_Sprite)
			m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g , m_Sprite.color.b , _fAlpha);
		else if(m_Label)
			m_Label.color = new Color(m_Label.color.r, m_Label.color.g , m_Label.color.b , _fAlpha);
	}
	
	private bool CheckActiveAlpha()
	{	
		bool bRet = true;
		
		float fAlpha = 1.0f;
		
		if(m_Sprite)
		{
			Color color = m_Sprite.color;
			fAlpha = color.a;
		}
		else if(m_Label)
		{
			Color color = m_Label.color;
			fAlpha = color.a;
		}
		
		switch( m_FXActType )
		{
		case eUIFadeFXActType.Twinkling :
			// An alpha set below the floor from outside halts Twinkling, because Update writes
			// nothing until the alpha rises again.
			if(fAlpha < MINALPHA_TWINKLE)	bRet = false;			
			break;
		}
		
		return bRet;	
	}
	
	private float easeOutQuint( float _fStart , float _fEnd , float fRatio ){
		// Computes start + (end - start) × ((r - 1)^5 + 1). An r of 0 gives start, 1 gives end,
		// and 0.5 gives 96.875% of the way, so most of the change happens early.
		fRatio --;
		_fEnd -= _fStart;
		return _fEnd * ( fRatio * fRatio * fRatio * fRatio * fRatio + 1) + _fStart;
	}

}
