/*
 * Tab button for the mail menu. A click passes its configured mail type to
 * MailMenu.MailInitSetting, and SetActive toggles the selected background and recolors the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailTabBtn : MonoBehaviour 
{
    public MailMenu m_MailMenu;
    public MailType_E m_InitType;

    public GameObject m_SelectedBackGround;
    public Text nameText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Click()
    {
        m_MailMenu.MailInitSetting(m_InitType);
    }

    public void SetActive(bool bActive)
    {
        m_SelectedBackGround.SetActive(bActive);
        // A selected tab gets a strong yellow-orange label; an unselected one gets a pale cream
        // label.
        if (bActive)
            nameText.color = new Color(1.0f, 0.777f, 0.0f);
        else
            nameText.color = new Color(0.97f, 0.88f, 0.7f);
    }
}
