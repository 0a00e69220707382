/*
 * Fills a hero summary panel from a HeroElement, reading level and grade from the BaseObj stored
 * under the hero's heroID in baseObjDic, which must hold that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulTowerHeroInfo : MonoBehaviour
{
	public Image mi_HeroRace;
	public Image mi_HeroGrade;
	public Text mt_HeroName;
	public Text mt_HeroLevel;
	public Text mt_HeroScore;

	private HeroElement m_HeroElement;

	public void Setting(HeroElement he)
	{
		this.m_HeroElement = he;
		BaseObj baseObj = EpicTales.s_Instance.baseObjDic[this.m_HeroElement.heroID];

		this.mi_HeroRace.sprite = EpicTales.s_Instance.getHeroRaceIcon(this.m_HeroElement.heroRace);
		// Grade 0 leaves the grade sprite as it was.
		if(baseObj.m_iGrade != 0)
		{
			this.mi_HeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(baseObj.m_iGrade);
		}

		this.mt_HeroName.text = this.m_HeroElement.heroName;
		this.mt_HeroLevel.text = string.Format("Lv {0}", baseObj.m_iHeroLevel);
		this.mt_HeroScore.text = "5.0";
	}
}
