/*
 * Sort button for the hero select list. When clicked while the canvas exists and is active, it
 * rebuilds the list with its own battle-position or race filter, chosen by mb_isRaceBtn. The
 * canvas later calls setSelect to swap its background.
 */
using UnityEngine;
using UnityEngine.UI;

using Locus.NetMessage;

public class HeroSelectSortBtn : MonoBehaviour
{
    public bool mb_isRaceBtn;

    public eBattlePosition m_HeroSort;
    public eHeroRace m_HeroRaceSort;


    public Image mi_BG;

    public Sprite[] msp_BGsprite;

    bool mb_IsSelect;

    public void Click()
    {
        if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
        {
            if (!mb_isRaceBtn)
            {
                UIManager.s_Instance.m_HeroSelectCanvas.FilterBtn(m_HeroSort);
            }
            else
            {
                UIManager.s_Instance.m_HeroSelectCanvas.FilterBtn(m_HeroRaceSort);
            }
        }
    }

    public void setSelect(bool isSelect)
    {
        mb_IsSelect = isSelect;
        // Sprite 1 is the selected look and sprite 0 the normal one, so msp_BGsprite needs at
        // least two entries.
        if (mb_IsSelect)
            mi_BG.sprite = msp_BGsprite[1];
        else
            mi_BG.sprite = msp_BGsprite[0];
    }
}
