/*
 * Fills one list cell that points to a stage where a material can be obtained, and sends the
 * player there when it is clicked. OnVisible passes a MaterialGetStageCellInfo to SettingCell. For
 * dungeon and adventure entries, SettingCell keeps the stage type, map number and stage element
 * and sets the name, icon and alarm marker. ClickGoStage reads that stored state, so it depends on
 * SettingCell having run for the same entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaterialGetStageCell : MonoBehaviour {
    public Image mi_StageIcon;
    public Text mt_StageName;
    public GameObject mg_Alram;

    int mi_Index;
    ItemGetInfo m_ItemGetInfo;
    StageElement m_StageElement;
    DungeonElement m_DungeonElement;
    int mi_MapNum;
    MENUNAME_E m_RootMenu;
    eStageType m_StageType;
    
    int mi_NeedMaterialCount;

    public void OnVisible(MaterialGetStageCellInfo info) {
        SettingCell(info);
    }

    void SettingCell(MaterialGetStageCellInfo info) {
        mi_NeedMaterialCount = info.mi_NeedMaterialCount;
        mi_Index = info.mi_Index;
        m_ItemGetInfo = info.m_ItemGetInfo;
        m_RootMenu = info.RootMenu;
        string key = string.Empty;
        m_StageType = m_ItemGetInfo.StageType;
        // Only Dungeon and Adventure set anything; for other types, the name text, icon and alarm
        // keep what they showed before.
        switch (m_StageType) {
            case eStageType.HeroStory: {
                break;
            }
            case eStageType.Dungeon: {
                // The map number is the first four characters of TargetStage's decimal text, so
                // TargetStage needs at least four digits: 10230 gives "1023", which is map 1023.
                for (int i = 0; i < 4; i++) {
                    key += m_ItemGetInfo.TargetStage.ToString()[i];
                }
                mi_MapNum = int.Parse(key);
                m_DungeonElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[mi_MapNum];
                m_StageElement = m_DungeonElement.GetStageElement(m_ItemGetInfo.TargetStage);
                if (m_StageElement != null) {
                    mt_StageName.text = Translation.GetStr(m_StageElement.StageNameID);
                } else {
                    mt_StageName.text = "StageElement Null";
                }
                if (mg_Alram != null) {
                    // The alarm shows when the stage exists, the lord level meets its requirement,
                    // entries remain (maxCount 3 with enterCount 2 leaves 1), and OpenDay is true
                    // at the index of m_IntervalWeek.
                    if (m_StageElement != null &&
                        m_StageElement.RequireLv <= EpicTales.s_Instance.m_iLordLevel &&
                        m_DungeonElement.maxCount - m_DungeonElement.enterCount > 0 &&
                        m_DungeonElement.OpenDay[(int)EpicTales.s_Instance.m_IntervalWeek]) {
                        mg_Alram.SetActive(true);
                    } else {
                        mg_Alram.SetActive(false);
                    }
                }
                mi_StageIcon.gameObject.SetActive(false);
                break;
            }
            case eStageType.Arena: {
                break;
            }
            case eStageType.Adventure: {
                for (int i = 0; i < 4; i++) {
                    key += m_ItemGetInfo.TargetStage.ToString()[i];
                }
                mi_MapNum = int.Parse(key);
                m_StageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[mi_MapNum].GetStageElement(m_ItemGetInfo.TargetStage);
                if (m_StageElement != null) {
                    mt_StageName.text = Translation.GetStr(m_StageElement.StageNameID);
                } else {
                    mt_StageName.text = "StageElement Null";
                }
                if (mg_Alram != null) {
                    // For adventures, the alarm marks a stage whose clear state is still None.
                    if (m_StageElement != null && EpicTales.s_Instance.GetAdventureClear(mi_MapNum, m_StageElement.StageNum) == eAdventureClear.None) {
                        mg_Alram.SetActive(true);
                    } else {
                        mg_Alram.SetActive(false);
                    }
                }

                mi_StageIcon.sprite = EpicTales.s_Instance.getActIcon(mi_MapNum);
                break;
            }
            default: {
                break;
            }
        }
    }

    public void ClickGoStage() {
        // The return menu is recorded only for these two root menus; for any other menu the saved
        // value is left as it was.
        if (m_RootMenu == MENUNAME_E.HeroEquipMenu) {
            EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroEquipMenu;
        } else if (m_RootMenu == MENUNAME_E.InventoryMenu) {
            EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.InventoryMenu;
        }

        // Dungeons go through DoPlayDungeonCheck and every other type through CallStageByNumber. A
        // false result shows a notice and returns before the need count is passed on.
        if (m_StageType == eStageType.Dungeon) {
            if (!UIManager.s_Instance.DoPlayDungeonCheck(mi_MapNum, m_StageElement.StageNum)) {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(508));
                return;
            }
        } else if (!UIManager.s_Instance.CallStageByNumber(mi_MapNum, m_StageElement.StageNum)) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(183));
            return;
        }
        // On success, the unit select popup is told how many of the material are needed.
        UIManager.s_Instance.m_NineUnitSelectPopup.SetNeedMaterialCount(mi_NeedMaterialCount);
    }
}

/// <summary>
/// Data the list hands to each cell; SettingCell copies its fields into MaterialGetStageCell.
/// </summary>
public class MaterialGetStageCellInfo {
    public int mi_Index;
    public ItemGetInfo m_ItemGetInfo;
    public MENUNAME_E RootMenu;
    public int mi_NeedMaterialCount;
}
