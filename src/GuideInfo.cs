/*
 * Serializable guide record: alarm kind, message id, hero vnum, equip slot and submenu.
 */
using UnityEngine;
using Lidgren.Network;

[System.SerializableAttribute]
public class GuideInfo
{
    public AlramGuide_E m_GuideKind;
    public int mi_MsgId;
    public int mi_HeroVnum;
    public int mi_HeroEquipSlot;
    public HeroPlaceRightMenu_E m_HeroPlaceSubMenu;
}
