/*
 * Shows one enemy slot of a hero story stage and opens a tooltip for it when pressed. SettingCell
 * stores the id, grade and optional arena record that PrefareDownEvent later reads. An id of 0
 * hides the icon and turns the tooltip off.
 */
using UnityEngine.UI;
using UnityEngine;
using ArenaSystem;
public class HeroStoryShowEnemyCell : ToolTipButton {
	public Image iconImage;
	public Image frameImage;
	public AutoMakeSpriteNumber levelImage;
	public Text gradeText;
	public ArenaStoryHeroDTO arenaInfo;
	public Image starImage;
	private int myVNum;
	private int myGrade;
	public void SettingCell (int vNum, int grade, int level, ArenaStoryHeroDTO arena)
	{
		arenaInfo = arena;
		myVNum = vNum;
		myGrade = grade;
		if(vNum == 0)
		{
			iconImage.gameObject.SetActive(false);
		}
		else
		{
			iconImage.gameObject.SetActive(true);
			starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(grade);
			
			// Grades below 5 look up the hero table at the id plus 2000, and grades 5 and up use
			// the id itself. PrefareDownEvent applies the same split for heroes.
			if(grade >=5)
			{
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[vNum].heroIcon);
			}
			else
			{
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[vNum+2000].heroIcon);
			}
		}
		levelImage.SetSpriteNumber(level);
		
		if(grade > 0)
		{
			gradeText.gameObject.SetActive(true);
			gradeText.text = grade.ToString();
		}
		else
		{
			gradeText.gameObject.SetActive(false);
		}
	}
	
	protected override void PrefareDownEvent ()
	{
		if(myVNum != 0)
		{
			isShowActive = true;
			// Arena data takes priority. Otherwise ids below 1000 open the common hero tooltip and
			// larger ids open the stage monster tooltip, all read from heroElementDic.
			if(arenaInfo != null)
			{
				ArenaHero newArenaElement = new ArenaHero();
				newArenaElement.HeroId = arenaInfo.HeroId;
				newArenaElement.HeroGrade = arenaInfo.HeroGrade;
				newArenaElement.HeroUpGrade = arenaInfo.HeroUpGrade;
				newArenaElement.HeroSkill = arenaInfo.HeroSkill;
				ToolTipWindowMgr.getToolTip.ArenaHeroInfo(newArenaElement);
			}
			else if(myVNum < 1000)
			{
				if(myGrade < 5)
				{
					ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myVNum+2000]);
				}
				else
				{
					ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myVNum]);
				}
			}
			else
			{
				ToolTipWindowMgr.getToolTip.StageMonsterInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myVNum]);
			}
		}
		else
		{
			isShowActive = false;
		}
	}
}
