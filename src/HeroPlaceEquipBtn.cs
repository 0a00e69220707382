/*
 * Drives one equipment slot button on the hero place screen. SettingEquip decides lock state,
 * interactability, icon and reinforce label from the hero's grade and the equipment in the slot.
 * Click toggles the hero equip menu for this slot, using the slot enum value minus one as the
 * menu's slot index. The Mask slot always shows a notice instead of opening the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceEquipBtn : MonoBehaviour {
    public eEquipSlot m_EquipSlot; // none 일때 아이템이 없는 게 아니라 가면 악세시리

    public HeroPlaceHeroInfo m_HeroPlaceHeroInfo;

    public GameObject mg_Select;
    public GameObject mg_Lock;

    public Image mi_Icon;
    public UIImageFont mt_Reinforce;

    private ProtoEquip m_ProtoEquip;
    private BaseObj m_BaseObj;

    void Awake() {
    }

    public void SettingEquip(ProtoEquip pe, BaseObj bo) {
        m_ProtoEquip = pe;
        m_BaseObj = bo;
        // A grade above 0 unlocks the slot: the lock is hidden and the icon starts hidden until an
        // item is found.
        if (bo.m_iGrade > 0) {
            GetComponent<ButtonSound>().interactable = true;
            mg_Lock.SetActive(false);
            mi_Icon.gameObject.SetActive(false);

            // An empty non-Mask slot becomes non-interactable, while an empty Mask slot stays
            // clickable so it can show its notice.
            if (m_ProtoEquip.Vnum == 0) {
                if (m_EquipSlot != eEquipSlot.Mask) {
                    GetComponent<ButtonSound>().interactable = false;
                }

          
                return;
            }

            mi_Icon.gameObject.SetActive(true);
            mi_Icon.sprite = EpicTales.s_Instance.getEquipIcon(m_ProtoEquip.equipElement.EquipIcon);
            // mt_Reinforce is optional, and every use of it is guarded against null.
            if(mt_Reinforce != null) {
                mt_Reinforce.gameObject.SetActive(false);
            }
            

            if (m_ProtoEquip.totalUpgrade > 0) {
                if (mt_Reinforce != null) {
                    mt_Reinforce.gameObject.SetActive(true);
                }
                if (mt_Reinforce != null) {
                    mt_Reinforce.SetText(m_ProtoEquip.totalUpgrade.ToString());
                }
            }
        } else {
            // A locked slot disables non-Mask buttons, shows the lock and leaves the icon as it
            // was. It also closes an open equip menu so that menu does not remain for a hero whose
            // slots are locked.
            if (m_EquipSlot != eEquipSlot.Mask) {
                GetComponent<ButtonSound>().interactable = false;
            }
            mg_Lock.SetActive(true);

            if (UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf) {
                UIManager.s_Instance.m_HeroEquipMenu.gameObject.SetActive(false);
            }
        }
    }

    public void Click() {
        if (m_EquipSlot == eEquipSlot.Mask) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(119));
            return;
        }

        // Clicking the slot whose menu is already open closes it. For example, an enum value of 3
        // matches menu slot index 2.
        if (UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf && UIManager.s_Instance.m_HeroEquipMenu.getSelectEquipSlotIndex() == (int)m_EquipSlot - 1) {
            UIManager.s_Instance.m_HeroEquipMenu.HideMenu();
            return;
        }

        // Otherwise the menu is opened or re-targeted to this hero and slot.
        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
        UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(m_BaseObj, (int)m_EquipSlot - 1);
    }

    public void setSelect(bool st) {
        mg_Select.SetActive(st);
    }
}
