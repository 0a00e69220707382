/*
 * Opens the hero select, equip select or all-step view popup by activating its object. The two
 * select popups close themselves through their own HidePopup.
 */
using UnityEngine;

public class WizardTowerSubMenuAbsorption : MonoBehaviour
{
    public GameObject mg_HeroSelectPopup;
    public GameObject mg_EquipSelectPopup;
    public GameObject mg_AllStepViewPopup;

    public void ClickHeroSelectPopup()
    {
        mg_HeroSelectPopup.SetActive(true);
    }
    public void ClickEquipSelectPopup()
    {
        mg_EquipSelectPopup.SetActive(true);
    }

    public void ClickAllStepViewPopup()
    {
        mg_AllStepViewPopup.SetActive(true);
    }
}
