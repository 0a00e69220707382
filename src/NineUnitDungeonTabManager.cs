/*
 * Fills a dungeon stage panel from the current stage info. SettingInfo prepares a reusable
 * tooltip, then fills the reward slots and enemy portraits from the dungeon table's StageElement
 * for the current map and stage, and shows the stone cost. Each list method looks up that
 * StageElement on its own.
 */
using UnityEngine;


using System.Collections.Generic;
using UnityEngine.UI;

public class NineUnitDungeonTabManager : MonoBehaviour 
{
	public DungeonRewardItem[] itemList;
	public DungeonEnemyCell[] enemyList;

	public Text needShoseNumText;

	#region ToolTip // 툴팁
	/// <summary>
	/// Created lazily on the first SettingInfo call and kept for later calls.
	/// </summary>
	private SubInfoTooltip toolTip = null;
	#endregion

	public void SettingInfo()
	{
		SetToolTip();

		SettingRewardItemList();
		SettingEnemyList();

		needShoseNumText.text = string.Format("X {0}",EpicTales.s_Instance.stageInfo.iReqStone);
	}

	void SetToolTip()
	{
		if (toolTip == null)
		{
			var prefab = EpicTales.s_Instance.ItemInfo;
			
			var go = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			toolTip = go.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
	}

	void SettingRewardItemList()
	{
		StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
		
		for (int i = 0; i < itemList.Length; i++) 
		{
			// Slots beyond the reward list are cleared. ItemCntList is read at the same index, so
			// it must be at least as long as ItemIDList.
			if (sInfo.Reward.ItemIDList.Count <= i) 
			{
				itemList[i].EmptyItem();
				continue;
			}
			
			itemList[i].SettingItem(sInfo.Reward.ItemIDList[i], sInfo.Reward.ItemCntList[i]);
		}
	}

	void SettingEnemyList()
	{
		StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
		List<int> charVNumList = sInfo.ShowEnemyList;
		for (int i = 0; i < enemyList.Length; i++) 
		{
			// For extra slots or unknown enemy ids only the icon is hidden; the frame keeps
			// whatever state an earlier SettingTabImage left.
			if (charVNumList.Count <= i) 
			{
				enemyList[i].iconImage.gameObject.SetActive(false);
				continue;
			}
			// Checked here because SettingTabImage indexes the hero table without checking.
			if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(charVNumList[i]))
			{
				enemyList[i].SettingTabImage(charVNumList[i]);
			}
			else
				enemyList[i].iconImage.gameObject.SetActive(false);
		}
	}
}
