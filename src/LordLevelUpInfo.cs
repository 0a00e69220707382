/*
 * Shows the lord level panel: the current level as text plus one reward cell in level mode.
 */
using UnityEngine;
using UnityEngine.UI;


public class LordLevelUpInfo : MonoBehaviour 
{
    public Text lordLevelText;
    public LordLevelUpRewardCell rewardCell;

	public void SettingTab()
	{
		this.SetLordLevelText();
		this.SettingCell();
	}

    /// <summary>
    /// Closes the whole popup only when it was opened as LevelUp. Under All, hiding this panel lets
    /// CoShowAllPopup go on to the function panel.
    /// </summary>
    public void HidePopup()
    {
        this.gameObject.SetActive(false);

        if (UIManager.s_Instance.m_LordLevelUpPopup.myKind == LordLevelUpKind_E.LevelUp)
            UIManager.s_Instance.m_LordLevelUpPopup.HidePopup();
    }

    private void SetLordLevelText()
	{
		this.lordLevelText.text = string.Format("Lv.{0}", EpicTales.s_Instance.m_iLordLevel);
	}

	private void SettingCell()
	{
		this.rewardCell.SettingCell(true);
    }
}
