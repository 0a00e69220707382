/*
 * Click handler that passes this button's slot number to the hero equip menu's equip selection.
 */
using UnityEngine;

public class HeroEquipMenuEquipBtn : MonoBehaviour {

    public int mi_SlotNum;

	public void Click()
    {
        UIManager.s_Instance.m_HeroEquipMenu.SelectEquip(mi_SlotNum);
    }
}
