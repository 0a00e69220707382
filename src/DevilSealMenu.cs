/*
 * Shows three popup backgrounds over a shared modal image. Each Show method activates one popup
 * and the modal but hides none of the others, so several can be active together. HideAllPopup
 * deactivates all three popups and the modal. SettingMenu does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevilSealMenu : MonoBehaviour {

    public Image modalImage;

    public Image contributionPopupBG;
    public Image indemnificationPopupBG;
    public Image devilSealPopupBG;

    public void SettingMenu () 
    {
        
    }

    public void ShowDevilSealPopup()
    {
        devilSealPopupBG.gameObject.SetActive(true);
        SwitchModalImage(true);
    }

    public void ShowContributionPopup()
    {
        contributionPopupBG.gameObject.SetActive(true);
        SwitchModalImage(true);
    }

    public void ShowIndemnificationPopupBG()
    {
        indemnificationPopupBG.gameObject.SetActive(true);
        SwitchModalImage(true);
    }

    public void HideAllPopup()
    {
        contributionPopupBG.gameObject.SetActive(false);
        indemnificationPopupBG.gameObject.SetActive(false);
        devilSealPopupBG.gameObject.SetActive(false);
        SwitchModalImage(false);
    }

    void SwitchModalImage(bool flag)
    {
        modalImage.gameObject.SetActive(flag);
    }

}
