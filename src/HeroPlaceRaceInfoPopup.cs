/*
 * Positions and sizes a race info popup for one of two layouts, and hides it on any left mouse
 * release.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceRaceInfoPopup : MonoBehaviour {
    public Image mainBG;
    public GameObject backBgObj;
    public GameObject popupObj;
    Vector3 unitSelectPos = new Vector3(-340, -122, 0);
    float unitSelectWidth = 440;
    float originWidth = 1366;

    public void SettingPopup(eHeroRace race, bool bUnitSelect = false)
    {
        if (bUnitSelect)
        {
            popupObj.transform.localPosition = unitSelectPos;
            backBgObj.SetActive(false);
            // Only the width changes; the height is kept from the current size.
            mainBG.rectTransform.sizeDelta = new Vector2(unitSelectWidth, mainBG.rectTransform.sizeDelta.y);
        }
        else
        {
            popupObj.transform.localPosition = Vector3.zero;
            backBgObj.SetActive(true);
            mainBG.rectTransform.sizeDelta = new Vector2(originWidth, mainBG.rectTransform.sizeDelta.y);
        }
    }
    private void Update()
    {
        // Any left-button release closes the popup, including one over the popup itself.
        if (Input.GetMouseButtonUp(0))
        {
            gameObject.SetActive(false);
        }
    }
}
