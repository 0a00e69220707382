/*
 * One enemy portrait cell. SettingTabImage stores a hero id and shows its icon, and the press
 * handler opens a monster tooltip for that id only when the hero table contains it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonEnemyCell : ToolTipButton 
{
	public Image iconImage = null;
	public Image 	frameImage;

	int showVnum = 0;

	public void SettingTabImage(int vNum)
	{
		showVnum = vNum;
		
		frameImage.gameObject.SetActive(true);
		iconImage.gameObject.SetActive(true);
		
		iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[vNum].heroIcon);
	}
	/// <summary>
	/// Sets isShowActive so the base button knows whether to show a tooltip; an unknown id
	/// suppresses the tooltip instead of throwing.
	/// </summary>
	protected override void PrefareDownEvent()
	{
		if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(showVnum))
		{
			isShowActive = true;
			HeroElement info = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[showVnum];
			
			ToolTipWindowMgr.getToolTip.StageMonsterInfo(info);
		}
		else
			isShowActive = false;
	}
}
