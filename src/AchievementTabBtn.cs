/*
 * Tab button for the achievement menu: a click asks the menu to switch to m_InitType, and the menu
 * calls SetActive to show the selection background and change the label color.
 */
using UnityEngine;
using UnityEngine.UI;


public class AchievementTabBtn : MonoBehaviour
{
	public AchievementMenu m_AchievementMenu;
	public AchievementType_E m_InitType;
	public GameObject m_SelectedBackGround;
	public Text nameText;
	public Image notiImg;
	void Start()
	{
	}

	void Update()
	{
	}

	public void Click()
	{
		m_AchievementMenu.AchievementInitSetting(m_InitType, true);
	}

	public void SetActive(bool bActive)
	{
		m_SelectedBackGround.SetActive(bActive);
		
		if(bActive)
		{
			nameText.color = new Color(1.0f, 0.777f, 0.0f);
		}
		else
		{
			nameText.color = new Color(0.97f, 0.88f, 0.7f);
		}
	}
}
