/*
 * Summarises everything dug from the mine, showing each item id once with its total count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MineAllOpenPopup : MonoBehaviour
{
    public ItemKindSetting[] m_ItemKindSetting;
    public Text[] mt_ItemCount;

    public void SettingPopup()
    {
        EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)CIDSE.SND_UI_CLOSE_POPUP, -1);

        // Adds up counts per item id; for example, ids 5, 5, 7 with counts 1, 2, 3 become 5 with 3
        // and 7 with 3.
        Dictionary<int, int> getItemList = new Dictionary<int, int>();
        for(int i = 0; i < EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum.Count; i++)
        {    
            int vnum = EpicTales.s_Instance.m_ProductionMine.mlst_ItemVnum[i];
            if(getItemList.ContainsKey(vnum) == false)
            {
                getItemList.Add(vnum, EpicTales.s_Instance.m_ProductionMine.mlst_ItemCount[i]);
            }
            else
            {
                getItemList[vnum] += EpicTales.s_Instance.m_ProductionMine.mlst_ItemCount[i];
            }
        }

        // All slots are hidden first, so only as many slots as there are distinct ids end up
        // shown.
        for(int i = 0; i < m_ItemKindSetting.Length; i++)
        {
            m_ItemKindSetting[i].gameObject.SetActive(false);
        }

        List<int> keyList = new List<int>(getItemList.Keys);

        for (int i = 0; i < keyList.Count; i++)
        {
            m_ItemKindSetting[i].gameObject.SetActive(true);
            m_ItemKindSetting[i].SetItem(keyList[i], 1);
            mt_ItemCount[i].text = string.Format("x{0}", getItemList[keyList[i]]);            
        }
    }

    public void ClickHide()
    {
        gameObject.SetActive(false);
    }
}
