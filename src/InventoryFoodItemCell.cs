/*
 * Drives one food slot in the hero-feeding popup: holding the slot counts down a preview of the
 * food stack while the popup shows the resulting experience, and releasing it commits the feed.
 * PressEat arms the countdown, Update lowers the remaining count on an interval that shortens as
 * the hold goes on, and ClickEat stops it and, unless the hero is flagged at max level, passes the
 * count to SendExpUp. The cell shares state with InventoryUseFoodHeroPopup both ways: it reads the
 * selected hero index, the max-level flag and the current exp type, and Update sets the max-level
 * flag itself when the hero fills up.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class InventoryFoodItemCell : MonoBehaviour
{
    public Image mi_FoodIcon;
    public Image mi_ItemFrame;
    public Text mt_Count;
    public GameObject mg_Select;
    int mi_Index;
    ProtoItem m_ProtoItem;
    bool mb_isSelect;

    InventoryUseFoodHeroPopup m_InventoryUseFoodHeroPopup;
    ButtonSound m_ButtonSound;
    /// <summary>
    /// Remaining food count during a hold; it starts at the owned count and is what the label and
    /// the popup preview show.
    /// </summary>
    int mi_EatCount;
    bool mb_IsEat;
    /// <summary>
    /// Wait before each of the first decrements of a hold, in seconds.
    /// </summary>
    float mf_EatDelay = 0.25f;
    /// <summary>
    /// Seconds gathered since the last decrement.
    /// </summary>
    float mf_Frame;

    /// <summary>
    /// Current wait between decrements; starts at mf_EatDelay and is shortened in Update.
    /// </summary>
    float mf_EatFrame;
    /// <summary>
    /// Number of decrements in the current hold, used only to pick the wait.
    /// </summary>
    int mi_UseCount;

    public void OnVisible(InvenToryFoodItemCellInfo info)
    {
        SettingCell(info);
    }

    void SettingCell(InvenToryFoodItemCellInfo info)
    {
        if (m_ButtonSound == null)
            m_ButtonSound = GetComponent<ButtonSound>();

        this.mi_Index = info.mi_Index;
        m_ProtoItem = info.m_ProtoItem;
        this.mb_isSelect = info.mb_Select;
        this.m_InventoryUseFoodHeroPopup = info.m_InventoryUseFoodHeroPopup;
        mi_FoodIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);
        mi_EatCount = m_ProtoItem.Count;
        mt_Count.text = string.Format("x{0}", mi_EatCount);
        mg_Select.SetActive(mb_isSelect);
        m_ButtonSound.interactable = m_InventoryUseFoodHeroPopup.getSelectHeroNow();

        // Replaces the value set just above: an empty stack, or a hero flagged at max level,
        // leaves the slot disabled.
        if (m_ProtoItem.Count <= 0)
        {
            m_ButtonSound.interactable = false;
            return;
        }

        else
        {
            m_ButtonSound.interactable = !m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel;
        }
    }

    public void PressEat()
    {
        if (!m_ButtonSound.interactable)
        {
            return;
        }

        if (mb_IsEat)
        {
            return;
        }

        // A negative index means no hero is chosen, so only a notice is shown and nothing starts.
        if (m_InventoryUseFoodHeroPopup.mi_SelectHeroIndex < 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(252));
            return;
        }

        mb_IsEat = true;
        mf_EatFrame = mf_EatDelay;
        mi_EatCount = m_ProtoItem.Count;
        mi_UseCount = 0;

        // Sends the full owned count first, so the popup previews the hero with nothing eaten yet.
        m_InventoryUseFoodHeroPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);
        mf_Frame = 0;
    }

    public void ClickEat()
    {
        if (!m_ButtonSound.interactable)
        {
            return;
        }
        if (!mb_IsEat)
        {
            return;
        }


        // If the countdown never ticked, as with a quick tap, the remaining count still equals the
        // owned count, so one item is taken off here; owning 5 and tapping sends 4.
        if (mi_EatCount == m_ProtoItem.Count && !m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel)
        {
            mi_EatCount--;
        }

        mb_IsEat = false;
        m_InventoryUseFoodHeroPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);

        // SendExpUp receives the remaining count, not the number eaten.
        if (!m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel)
        {
            m_InventoryUseFoodHeroPopup.SendExpUp(mi_EatCount);
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
        }

        mt_Count.text = string.Format("x{0}", mi_EatCount);

    }

    void Update()
    {
        if (mb_IsEat)
        {
            mf_Frame += Time.deltaTime;

            if (mf_Frame >= mf_EatFrame)
            {
                // Remaining count is already 0, so the hold ends as if released.
                if (mi_EatCount - 1 < 0)
                {
                    ClickEat();
                    return;
                }

                // The preview reached max level, so the hold is closed through ClickEat.
                if (!m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel && m_InventoryUseFoodHeroPopup.m_NowExpType == eExpType.MaxLevel)
                {
                    ClickEat();
                    mf_Frame = 0;
                    return;
                }

                mf_Frame = 0;

                // The preview bar is full: the feed is sent now, the popup is flagged at max level
                // and the hold stops without another decrement.
                if (!m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel && m_InventoryUseFoodHeroPopup.m_NowExpType == eExpType.Full)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));

                    m_InventoryUseFoodHeroPopup.SendExpUp(mi_EatCount);
                    m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = true;
                    mb_IsEat = false;

                    return;
                }

                mi_UseCount++;

                // The first three decrements each wait 0.25 s; after the third the wait drops to
                // 0.1 s and after the tenth to 0.01 s.
                if (mi_UseCount >= 3 && mi_UseCount < 10)
                {
                    mf_EatFrame = 0.1f;
                }
                else if (mi_UseCount >= 10)
                {
                    mf_EatFrame = 0.01f;
                }

                mi_EatCount--;
                mt_Count.text = string.Format("x{0}", mi_EatCount);
                // Updates the popup preview with what would be left.
                m_InventoryUseFoodHeroPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);

            }



        }

    }

}
