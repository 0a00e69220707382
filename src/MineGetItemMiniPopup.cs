/*
 * Announces a single dug reward and, when closed, moves on to the full summary once every mine
 * slot holds an item.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineGetItemMiniPopup : MonoBehaviour
{
    public ItemKindSetting m_ItemKindSetting;

    public Text mt_Msg;
    public Text mt_ItemCount;

    public void SettingPopup(int Vnum, int Count)
    {
        // The message depends on which proto table holds the id, with -2 as its own case; an id
        // that matches none of these leaves the previous text in place.
        if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic.ContainsKey(Vnum))
            mt_Msg.text = Translation.GetStr(80);
        else if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(Vnum))
            mt_Msg.text = Translation.GetStr(78);
        else if (EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic.ContainsKey(Vnum))
            mt_Msg.text = Translation.GetStr(79);
        else if(Vnum == -2)
            mt_Msg.text = Translation.GetStr(120);

        mt_ItemCount.gameObject.SetActive(false);
        m_ItemKindSetting.SetItem(Vnum, 1);
        mt_ItemCount.gameObject.SetActive(true);
        mt_ItemCount.text = string.Format("x{0}", Count);
    }

    public void ClickHide()
    {
        // Any slot still at 0 means digging is not finished, so the popup just closes.
        for (int i = 0; i < EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum.Count; i++)
        {
            // an item not yet obtained has vnum == 0.
            if (EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum[i] == 0)
            {
                gameObject.SetActive(false);
                return;
            }
        }

        UIManager.s_Instance.m_MinePopup.ShowAllOpenPopup();
        gameObject.SetActive(false);
    }
}
