/*
 * Fills a popup with the player's guild level, the next level and the guild points, all read from
 * the guild that AllianceMenu keeps in myGuildRecv.
 */
using UnityEngine;

public class AllianceLevelUpPopup : MonoBehaviour
{
    public LocalizedText currentLevelText;
    public LocalizedText nextLevelText;
    public LocalizedText alliancePointText;
    public void SettingPopup()
    {
        SetText();
    }

    private void SetText()
    {
        currentLevelText.text = string.Format(Translation.GetStr(393) + " {0}Lv", UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GLevel);
        nextLevelText.text = string.Format(Translation.GetStr(393) + "{0}Lv", UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GLevel + 1);
        // Points are shown against a fixed literal of 2000, not a value taken from the guild.
        alliancePointText.text = string.Format(Translation.GetStr(394) + " {0}/2000", UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint);
    }
}
