/*
 * Fills the hero info panel's experience bar, race, battle type, level and flight text from a
 * HeroElement and the hero's BaseObj in baseObjDic.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HeroPlaceSubMenuInfoBase : MonoBehaviour {

	public UIProgressBar	m_UIProgressBar;

	public Text			mt_Exp;
	public Image		mi_RaceIcon;
	public Text			mt_Race;

	public Image		mi_TypeIcon;
	public Text			mt_Type;

	public Text			mt_BattleRangeType;
	public Text			mt_Fly;

	public Text			mt_Level;

	HeroElement			m_HeroElement;
	BaseObj				m_BaseObj;

	public void Setting(HeroElement he)
	{
		// Experience thresholds come from level table 1; index level+1 is the amount needed for
		// the next level, e.g. level 5 uses entry 6, and the last level uses the final entry.
		List<int> _ExpList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level);

		m_HeroElement = he;
		// Throws if baseObjDic has no entry for the heroID.
		m_BaseObj = EpicTales.s_Instance.baseObjDic[m_HeroElement.heroID];

		// Clamped so the top level reads the last entry; e.g. 150 exp against a 300 threshold
		// fills the bar to 0.5.
		int _NextIdx = Mathf.Min(m_BaseObj.m_iHeroLevel + 1, _ExpList.Count - 1);
		m_UIProgressBar.Value = (float)m_BaseObj.m_iHeroExp / _ExpList[_NextIdx];
		mt_Exp.text = string.Format("{0} / {1}", m_BaseObj.m_iHeroExp, _ExpList[_NextIdx]);


		mi_RaceIcon.sprite = EpicTales.s_Instance.getHeroRaceSingleIcon(m_HeroElement.heroRace); 
		mt_Race.text = EpicTales.s_Instance.getRaceText(m_HeroElement.heroRace);

		mi_TypeIcon.sprite = EpicTales.s_Instance.getHeroBattleTypeIcon(m_HeroElement.battleType);
		mt_Type.text = EpicTales.s_Instance.getBattleType(m_HeroElement.battleType);

		mt_Level.text = string.Format("Lv {0}", m_BaseObj.m_iHeroLevel);

		// Shows the same battle-type text as mt_Type.
		mt_BattleRangeType.text = EpicTales.s_Instance.getBattleType(m_HeroElement.battleType);

		// Flying heroes show translation string 10158; others show nothing.
		if(m_HeroElement.flight)
		{
			mt_Fly.text = Translation.GetStr(10158);
		}
		else
		{
			mt_Fly.text = string.Empty;
		}
	}
}
