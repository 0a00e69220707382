using UnityEngine;

/// <summary>
/// The team skill popup of the unit select popup: the player's formation on one side, the opponent
/// of the current stage on the other.
/// </summary>
public class PartySkillInfoPopup : MonoBehaviour
{
	public PartySkillInfoInPopup m_UserInfo;
	public PartySkillInfoInPopup m_EnemyInfo;

	public void SettingPopup()
	{
		m_UserInfo.SettingPopup(true);
		m_EnemyInfo.SettingPopup(false);
	}

	public void HidePopup()
	{
		gameObject.SetActive(false);
	}
}
