/*
 * Drives a boss-battle gauge panel. Each frame it copies a character's HP and MP onto two bars.
 * While the battle is playing, it also fills a rage bar with elapsed time scaled by rageIncRatio.
 * InitGage sets the time that counts as full rage, and AddFuryTime pushes the accumulated rage
 * back down. At 80% fill the boss and rage icons switch to their rage sprites, and at full the
 * boss breath fires and the panel disables itself. PlayRuneBreak is a separate coroutine that
 * fades a localized text and its background in and out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AbyssGageMgr : MonoBehaviour
{
	public CharObj obj;
	public UIBarMgr hpBar;
	public UIBarMgr mpBar;
	public UIBarMgr rageBar;

	public Image bossIcon;
	public Sprite bossNormal;
	public Sprite bossRage;

	public Image rageImg;
	public Sprite rageNormal;
	public Sprite rageMax;
	
	/// <summary>
	/// Time that counts as a full rage bar. It stays 0 until InitGage sets it.
	/// </summary>
	private float furyTime = 0;
	public float rageIncRatio = 1.0f;
	/// <summary>
	/// Accumulated rage time. It grows on playing frames and shrinks through AddFuryTime.
	/// </summary>
	private float fAddFuryTime = 0;
	
	public LocalizedText	mt_runeBreakText	= null;
	public Image			mi_runeBreakBg		= null;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if( obj == null ) return;

		float f = obj.Hp / obj.MaxHp;
		hpBar.UpdateValue( obj.Hp, obj.MaxHp );

		float f2 = (obj.ManaPoint / obj.MaxManaPoint);
		mpBar.UpdateValue( obj.ManaPoint, obj.MaxManaPoint );

		if( BattleMgr.s_Instance.IsPlaying() )
		{
			// Rage only builds while the final-skill timer is at or below half a second.
			if(BattleMgr.s_Instance.m_iFinalSkillTime <= 0.5f)
			{
				// For example, with rageIncRatio 2 at 60 fps each frame adds about 0.033 seconds
				// of rage.
				fAddFuryTime += Time.deltaTime * rageIncRatio;
				rageBar.UpdateValue(fAddFuryTime, furyTime);
			}

			if(rageBar.GuageBar.fillAmount >= 0.8f)
			{
				bossIcon.sprite = bossRage;
				rageImg.sprite = rageMax;
			}
			else
			{
				bossIcon.sprite = bossNormal;
				rageImg.sprite = rageNormal;
			}

			// Deactivating the object stops Update, so the breath fires once per activation of the
			// panel.
			if(rageBar.GuageBar.fillAmount >= 1.0f)
			{
				BattleMgr.s_Instance.AbyssBossBreath();
				gameObject.SetActive(false);
			}
		}
	}

	public void AddFuryTime(float fTime)
	{
		// Clamped at zero, so a reduction larger than the stored rage empties the bar instead of
		// going negative.
		fAddFuryTime -= fTime;
		if(fAddFuryTime < 0) fAddFuryTime = 0;
		rageBar.UpdateValue(fAddFuryTime, furyTime);
	}

	public void InitGage(float fFuryTime)
	{
		furyTime = fFuryTime;
	}

	public IEnumerator PlayRuneBreak()
	{
		float playTime	= 0.0f;

		mt_runeBreakText.gameObject.SetActive( true );
		mi_runeBreakBg.gameObject.SetActive( true );

		Color textColor = mt_runeBreakText.color;
		Color bgColor	= mi_runeBreakBg.color;

		textColor.a	= 0.0f;
		mt_runeBreakText.color	= textColor;

		bgColor.a	= 0.0f;
		mi_runeBreakBg.color	= bgColor;

		// 텍스트
		mt_runeBreakText.text	= Translation.GetStr( 2010 );

		while( playTime < 0.85f )
		{
			yield return null;

			float deltaTime	= Time.deltaTime;
			// The ratio includes this frame's delta, so alpha follows sin(pi * ratio): 0 at the
			// start, 1 at about 0.425 s, and back near 0 at 0.85 s.
			float ratio		= (playTime + deltaTime) / 0.85f;

			textColor.a	= Mathf.Sin( Mathf.PI * ratio );
			bgColor.a	= Mathf.Sin( Mathf.PI * ratio );

			mt_runeBreakText.color	= textColor;
			mi_runeBreakBg.color	= bgColor;

			playTime += deltaTime;
		}

		mt_runeBreakText.gameObject.SetActive( false );
		mi_runeBreakBg.gameObject.SetActive( false );
	}
}
