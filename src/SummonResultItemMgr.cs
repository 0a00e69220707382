/*
 * Lays out summon results. On the first call it creates one tooltip under this object, and it
 * resets that tooltip on every call. It then fills the single result slot for one reward, or the
 * grid slots for several.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonResultItemMgr : MonoBehaviour {

	public SummonResultItem[] m_SummonResultItem;

	public SummonResultItem m_ResultItem;
	
	private SubInfoTooltip toolTip;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ResultSetting(List<SvrRewardItem> rewardList)
	{
		if (toolTip == null)
		{
			GameObject prefab = EpicTales.s_Instance.ItemInfo;
			GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			toolTip = obj.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		
		toolTip.InitTooltip();

		if (rewardList.Count == 1)
		{
			m_ResultItem.ItemSetting(rewardList[0]);
		}
		else
		{
			// Rewards beyond the number of slots are not shown, and slots past the reward count
			// keep their previous contents.
			for (int i = 0; i < m_SummonResultItem.Length; i++)
			{
				if (i < rewardList.Count)
				{
					m_SummonResultItem[i].ItemSetting(rewardList[i]);
				}
			}
		}
	}
}
