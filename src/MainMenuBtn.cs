/*
 * Main menu button whose background sprite is chosen from msp_BtnBG by the switch state's integer
 * value; Click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBtn : MonoBehaviour
{
    public MainMenuManager m_MainMenuManager;
    public MainMenuState_E m_MainMenu;
    public Image mi_BtnBG;
    public Sprite[] msp_BtnBG;

    public void Click()
    {
    }

    public void ChangeBtnState(SwitchState_E st)
    {
        mi_BtnBG.sprite = msp_BtnBG[(int)st];
    }
}
