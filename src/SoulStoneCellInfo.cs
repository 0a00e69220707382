/*
 * Holds one soul stone list cell's index, stone and selection state.
 */
using UnityEngine.UI;
using UnityEngine;


public class SoulStoneCellInfo
{
    public int mi_Index;
    public ProtoSoulStone m_ProtoSoulStone;
    public bool mb_Select;
}
