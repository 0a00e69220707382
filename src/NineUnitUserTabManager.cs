/*
 * Owns the row of party tabs: fills them from m_heroVnum, shows the party's summed battle power,
 * tracks which tab was clicked and moves a shared select frame onto it. Tabs write
 * currentClickUserTabIdx, and SettingSelectTab(info), SettingUndoTab and SwitchSelectFrame(true)
 * index with it, so it must hold a valid tab index, not -1, when those run.
 */
using UnityEngine;

public class NineUnitUserTabManager : MonoBehaviour
{
	public NineUnitUserTab[] userTabs;

	public LocalizedText battlePowerText;

	public GameObject selectFrameObj;

	public int currentClickUserTabIdx = -1;

    /// <summary>
    /// Gives each tab its array position, which the tab uses for click routing and for its battle
    /// position.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < userTabs.Length; i++)
            userTabs[i].panelIdx = i;
    }

    public void SettingUserTabs()
    {
		SettingTabs();
		SettingBattlePowerText();
    }

	public void SettingTabs()
	{
		int[] vNums = EpicTales.s_Instance.m_heroVnum;

		// Reads vNums[j] for each tab, so m_heroVnum needs at least as many entries as userTabs; a
		// vnum of 0 shows the empty image.
		for (int j=0; j<userTabs.Length; j++)
		{
			if (vNums[j] == 0)
				userTabs[j].SettingUserEmptyImage(true);
			else
			{
				NineUnitPanelCellInfo info = new NineUnitPanelCellInfo();
				info.charVNum = vNums[j];

				userTabs[j].SettingTabImage(info);
			}
		}

		AllCheckCharAlarmImage();
	}

	public void AllCheckCharAlarmImage()
	{
		int count = 0;
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            if (EpicTales.s_Instance.m_heroVnum[i] != 0)
                count++;
        }
        
		// With the party at settingCharNum heroes, alarms on empty tabs are switched off;
		// otherwise each tab re-runs its own check, which filled tabs skip.
		if (count == UIManager.s_Instance.m_NineUnitSelectPopup.settingCharNum)
			{
				for (int j=0; j<userTabs.Length; j++)
				{
					if (userTabs[j].myInfo == null)
						userTabs[j].SwitchAlarmImage(false);
				}
			}
		else
		{
			for (int j=0; j<userTabs.Length; j++)
			userTabs[j].CheckCharAlarmImage();
		}
	}

    public void SettingBattlePowerText()
	{
        int battlePower = 0;
        int[] vNums = EpicTales.s_Instance.m_heroVnum;
        for (int i=0; i<vNums.Length; i++)
        {
            if (vNums[i] == 0)
                continue;

			// Empty slots add nothing; the total also goes into m_iArenaBattlePower below.
			battlePower += EpicTales.s_Instance.baseObjDic[vNums[i]].GetBattlePower();
        }

		battlePowerText.text = string.Format("{0} {1}", Translation.GetStr(4034), battlePower);
		EpicTales.s_Instance.m_iArenaBattlePower = battlePower;        
    }

	public void AllUndoUserPanel()
	{
		// The array is cleared before the refreshes so that all of them see an empty party.
		for (int j = 0; j < EpicTales.s_Instance.m_heroVnum.Length; j++)
			EpicTales.s_Instance.m_heroVnum[j] = 0;

		SettingTabs();
		SettingBattlePowerText();
		UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.SettingCharScoller();
        UIManager.s_Instance.m_NineUnitSelectPopup.SetPartySkillBtn();
	}

    public void SettingSelectTab(NineUnitPanelCellInfo info)
	{
		userTabs[currentClickUserTabIdx].SettingTabImage(info);
	}

	public void SettingSelectTab(NineUnitPanelCellInfo info, int idx)
	{
		userTabs[idx].SettingTabImage(info);
	}
	
	public void SettingUndoTab()
	{
		userTabs[currentClickUserTabIdx].SettingUserEmptyImage(true);
	}

	public void SwitchSelectFrame(bool flag)
	{
		if (flag == true)
		{
			selectFrameObj.SetActive(true);
			selectFrameObj.transform.SetParent(userTabs[currentClickUserTabIdx].transform);
			selectFrameObj.transform.localScale = Vector3.one;
			selectFrameObj.transform.localPosition = Vector3.zero;
			// Moving the frame to the first child places it behind the tab's other UI children,
			// which draw after it.
			selectFrameObj.transform.SetAsFirstSibling();
		}
		else
			selectFrameObj.SetActive(false);
	}
    
}
