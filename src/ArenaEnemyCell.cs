/*
 * Shows one opposing arena hero, with its icon, upgrade frame, star, level, grade and class icon,
 * and keeps it so that pressing the cell shows that hero in the shared tooltip window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaEnemyCell : ToolTipButton {
	public Image mi_HeroIcon;
	public Image mi_Frame;
	public Image mi_Star;
	public GameObject mg_SelectBG;
	public Image classIcon;
	public Text gradeText;
	public GameObject emtpyBlock;
	public AutoMakeSpriteNumber levelNumSprite;
	
	ArenaSystem.ArenaHero _currentHero;

	public void SettingEnemyInfo(ArenaSystem.ArenaHero parntersHero){
		_currentHero = parntersHero;
		int grade = parntersHero.HeroGrade;
		int upGrade = parntersHero.HeroUpGrade;

		// Below grade 5 the icon comes from key HeroId + 2000, otherwise from HeroId; for example,
		// HeroId 15 at grade 3 reads key 2015. The class icon always uses HeroId.
		if(grade < 5) {
			mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[parntersHero.HeroId + 2000].heroIcon);
		}else {
			mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[parntersHero.HeroId].heroIcon);
		}

		mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(upGrade);
		mi_Star.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(grade);
		int level = parntersHero.HeroLevel;
		levelNumSprite.SetSpriteNumber(level, false);
		
		gradeText.text = grade.ToString();
		
		// Grade 0 hides the grade text.
		if(grade == 0){
			gradeText.gameObject.SetActive(false);
		}else{
			gradeText.gameObject.SetActive(true);
		}
		
		classIcon.sprite = EpicTales.s_Instance.getHeroClassIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[parntersHero.HeroId].heroClass);
	}

	/// <summary>
	/// The ToolTipButton base calls this and passes the hero stored by SettingEnemyInfo.
	/// </summary>
	protected override void PrefareDownEvent() {
		ToolTipWindowMgr.getInstance.toolTip.ArenaHeroInfo(_currentHero);
	}
}
