/*
 * Holds an item's Vnum and count, and the constructor links its ItemElement from the global data
 * manager, resetting Count to 0 only when the Vnum is found.
 */
using UnityEngine;

[System.Serializable]
public class ProtoItem
{
    public int Vnum;
    public int Count;

    public ItemElement itemElement;

    public ProtoItem() { }
    public ProtoItem(int iVnum)
    {
        if (EpicTales.s_Instance == null)
            return;

        Vnum = iVnum;
        if(EpicTales.s_Instance.m_protoDataMgr.itemElementDic.ContainsKey(Vnum))
        {
            Count = 0;
            itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
        }
    }
}
