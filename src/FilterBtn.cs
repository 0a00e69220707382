/*
 * A class filter button. OnAction passes its hero class to whatever callback is assigned to
 * OnClickActiveFilter, and SetSelect swaps the background between the two sprites loaded in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterBtn : MonoBehaviour
{
    public delegate void FilterAction(eHeroClass type);
    public eHeroClass m_HeroSort;
    public Image mi_BG;
    bool mb_IsSelect = false;
    public FilterAction OnClickActiveFilter;
    /// <summary>
    /// Index 0 holds the normal background and index 1 the focused one; SetSelect relies on this
    /// order.
    /// </summary>
    private Sprite[] toggledBgSprite = new Sprite[2];

    void Awake()
    {
        toggledBgSprite[0] = BundleResources.Load<Sprite>("Texture/UI/AdvanceUI/SideTabMenu_Normal");
        toggledBgSprite[1] = BundleResources.Load<Sprite>("Texture/UI/AdvanceUI/SideTabMenu_Focused");
    }

    public void OnAction()
    {
        if (OnClickActiveFilter != null)
        {
            OnClickActiveFilter(m_HeroSort);
        }
    }

    public void SetSelect(bool isSelect)
    {
        mb_IsSelect = isSelect;
        if (mb_IsSelect)
        {
            mi_BG.sprite = toggledBgSprite[1];
        }
        else
        {
            mi_BG.sprite = toggledBgSprite[0];
        }

    }
}
