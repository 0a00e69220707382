/*
 * Shows the icon of the hero whose id is given; an id missing from the hero table throws on
 * lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldIslandEnemyCell : MonoBehaviour 
{
	public Image charIcon = null;

	public void SettingCell(int vNum)
	{
		charIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[vNum].heroIcon);
	}
}
