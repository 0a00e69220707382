/*
 * Shows a hero's name and a line that joins the race text and the battle-type text with a space;
 * mt_HeroMsg is not set here.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulTowerHeroInfoMsg : MonoBehaviour
{
	public Text mt_HeroName;
	public Text mt_Type;
	public Text mt_HeroMsg;

	private HeroElement m_HeroElement;
	
	public void Setting(HeroElement he)
	{
		this.m_HeroElement = he;
		
		this.mt_HeroName.text = this.m_HeroElement.heroName;
		string race = EpicTales.s_Instance.getRaceText(this.m_HeroElement.heroRace);
		string type = EpicTales.s_Instance.getBattleType(this.m_HeroElement.battleType);

		this.mt_Type.text = string.Format("{0} {1}", race, type);
	}
}
