/*
 * Shows or hides the mana fill object on request; Start and Update do nothing.
 */
using UnityEngine;

public class ManaInfo : MonoBehaviour
{
    public GameObject mg_FillImg;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void RefreshMana(bool bShow)
    {
        this.mg_FillImg.SetActive(bShow);
    }
}
