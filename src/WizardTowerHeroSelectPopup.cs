/*
 * Closes the popup by deactivating its own game object.
 */
using UnityEngine;

public class WizardTowerHeroSelectPopup : MonoBehaviour
{
    public void HidePopup()
    {
        gameObject.SetActive(false);
    }
}
