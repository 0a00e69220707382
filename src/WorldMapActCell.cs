/*
 * Fills one act button on the world map and opens that act when clicked. SettingCell and ClickAct
 * both map the cell position to an act the same way: sort the adventure keys and add the manager's
 * actLevel. They then read the clear state of that act's first stage. Cells at position 14 and
 * beyond are always drawn locked and only show a notice when clicked. Any other cell must pass the
 * clear-state checks before the adventure menu opens on that act.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

/// <summary>
/// One act entry on the world map; idx is the position on the current page of the sorted adventure keys.
/// </summary>
public class WorldMapActCell : MonoBehaviour
{
    public Image actMark;
    public Image lockImage;
    public LocalizedText actText;
    
    Color ingColor;
    Color defColor;

    int myIdx;

    void Awake()
    {
        // ingColor marks the act in progress and defColor is the default text color.
        ingColor = new Color(0 / 255f, 246 / 255f, 255 / 255f);
        defColor = new Color(255 / 255f, 241 / 255f, 186 / 255f, 255 / 255f);
    }

    public void SettingCell(int idx, bool bIng)
    {
        myIdx = idx;
        
        // Keys are sorted so that idx plus the page offset matches the order used by WorldMapBtnManager.SetActCells.
        List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
        keys.Sort();
        // For example, idx 3 with an actLevel of 15 reads keys[18]. If the sum reaches the number
        // of keys, the list indexer throws.
        int keyIdx = idx + UIManager.s_Instance.m_WorldMapMenu.btnManager.actLevel;
        
        StageElement data = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[keyIdx]].stageElement[0];
        
        actText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[keyIdx]].ActNameID);

        // 일단 15막 이상이면 텍스트 컬러 변경
        if (myIdx + 1 > 14) // 14
        {
            actText.color = defColor;
            lockImage.gameObject.SetActive(true);
            return;
        }

        // 현재 갈 수 있는 스테이지면 밝게!(0) / 잠금막이면 어둡게(1)
        actText.color = bIng ? ingColor : defColor;
        
        // The lock is hidden only when the first stage reports NotClear. Every other result shows
        // it.
        if (EpicTales.s_Instance.GetAdventureClear(keys[keyIdx], data.StageNum) != eAdventureClear.NotClear
            || myIdx + 1 > 15) // 15
        {
            lockImage.gameObject.SetActive(true);
        }
        else
        {
            lockImage.gameObject.SetActive(false);
        }
        
    }

    public void ClickAct()
    {
        if (myIdx + 1 > 14) // 14
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(119));
            return;
        }
        if (myIdx + 1 > 15) // 15
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(119));
            return;
        }


        List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
        keys.Sort();
        int keyIdx = myIdx + UIManager.s_Instance.m_WorldMapMenu.btnManager.actLevel;
        
        StageElement data = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[keyIdx]].stageElement[0];

        // NotClear and NotOpen both block entry with the same notice. NotReqLv instead formats the
        // act's RequireLv into its message.
        if (EpicTales.s_Instance.GetAdventureClear(keys[keyIdx], data.StageNum) == eAdventureClear.NotClear ||
            EpicTales.s_Instance.GetAdventureClear(keys[keyIdx], data.StageNum) == eAdventureClear.NotOpen)
        {// 깰 수 없어
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(411));
            return;
        }

        if (EpicTales.s_Instance.GetAdventureClear(keys[keyIdx], data.StageNum) == eAdventureClear.NotReqLv)
        {// 깰 수 없어
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(396),
                EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[keyIdx]].RequireLv));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
        UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.Adventure;
        // currentActNum receives the absolute key position, not the cell index.
        // WorldMapMenu.SetBGPos later reduces it modulo the number of acts per page.
        UIManager.s_Instance.m_AdventureMenu.currentActNum = keyIdx;
        UIManager.s_Instance.m_AdventureMenu.SettingMenu();
    }
}
