/*
 * Shows one hero in the feeding popup's hero list, with level, grade, frame and an experience bar,
 * and previews the effect of pending food on the selected hero. SettingCell fills the cell from an
 * InventoryHeroCellInfo: it reads the hero's exp state with nothing added, disables the cell when
 * the hero is capped, full or at max level, and otherwise, for the selected hero with pending exp,
 * runs UIAddHeroExp on the info's added amount. The resulting exp type is written to the popup's
 * m_NowExpType and the selected hero's max-level flag is kept in step, both of which the food
 * cells read while counting down. Click hands this cell to the popup as the selection, and
 * CreateLevelUp plays the level-up sound and effects over the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InventoryHeroCell : MonoBehaviour
{
    public Image mi_HeroIcon;
    public Text mt_HeroGrade;
    public GameObject mg_Seed;
    public Image mi_HeroClass;
    public UIImageFont mt_HeroLevel;
    public UIImageFont mt_UseItemCount;
    public Image mi_HeroFrame;
    public UIProgressBar m_ExpBar;
    public Text mt_Exp;
    public GameObject mg_Select;

    /// <summary>
    /// Position of this cell in the list, compared with the popup's selected index.
    /// </summary>
    int mi_Index;
    BaseObj m_BaseObj;
    bool mb_isSelect;

    InventoryUseFoodHeroPopup m_InventoryUseFoodHeroPopup;

    HeroElement m_HeroElement;
    int mi_Level;
    /// <summary>
    /// Last preview level for which the level-up effect ran; starts at 0.
    /// </summary>
    int mi_OldLevel;
    int mi_AddExp;
    Button m_Button;

    int mi_OldAddExp;
    GameObject mg_LevelUpCellPrefab;
    eExpType m_ExpType;

    public void OnVisible(InventoryHeroCellInfo info)
    {
        SettingCell(info);
    }

    public void SettingCell(InventoryHeroCellInfo info)
    {

        // The button and the level-up prefab are looked up once and reused when the cell is
        // refilled for another hero.
        if (m_Button == null)
            m_Button = GetComponent<Button>();

        if (mg_LevelUpCellPrefab == null)
            mg_LevelUpCellPrefab = BundleResources.Load("Prefabs/UI/Cell/LevelUpCell") as GameObject;

        m_InventoryUseFoodHeroPopup = info.m_InventoryUseFoodHeroPopup;

        m_BaseObj = info.m_BaseObj;
        mi_Index = info.mi_Index;
        mb_isSelect = info.mb_Select;

        m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];
        mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_HeroElement.heroIcon);
        mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(m_HeroElement.heroClass);

        // A grade of 0 or below shows the seed marker instead of a grade number.
        if (m_BaseObj.m_iGrade <= 0)
        {
            mg_Seed.SetActive(true);
            mt_HeroGrade.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            mg_Seed.SetActive(false);
            mt_HeroGrade.transform.parent.gameObject.SetActive(true);
            mt_HeroGrade.text = m_BaseObj.m_iGrade.ToString();
        }

        mt_HeroLevel.SetText(m_BaseObj.m_iHeroLevel.ToString());
        mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(m_BaseObj.m_iUpgrade);

        mg_Select.SetActive(mb_isSelect);

        // Adding 0 exp is used to read the hero's current exp type before any food is counted.
        m_ExpType = m_BaseObj.UIAddHeroExp(0);
        mt_UseItemCount.gameObject.SetActive(false);

        // The item-count badge appears only for a positive count.
        if(info.mi_UseItemCount > 0)
        {
            mt_UseItemCount.gameObject.SetActive(true);
            mt_UseItemCount.SetText(info.mi_UseItemCount.ToString());
        }

        mi_Level = m_BaseObj.m_iHeroLevel;
        int maxExp = 0;

        // Exp for the next level comes from the shared table levelElementDic[1]; near the end the
        // last entry is used so the index stays in range. With 51 entries, level 10 reads entry
        // 11, while level 49 and above read entry 50.
        if (m_BaseObj.m_iHeroLevel + 1 < EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1)
        {
            maxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[m_BaseObj.m_iHeroLevel + 1];
        }
        else
        {
            maxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1];
        }

        List<int> levelExpList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level);

        // A hero at its real max level whose exp already reaches the next threshold is capped: the
        // bar is full, the button is off and the label shows FULL or MAX according to the exp
        // type.
        if (m_BaseObj.m_iHeroLevel == m_BaseObj.GetRealMaxLevel() && m_BaseObj.m_iHeroExp >= levelExpList[m_BaseObj.m_iHeroLevel + 1])
        {
            // Only the cell of the currently selected hero updates the popup's max-level flag.
            if (m_InventoryUseFoodHeroPopup.mi_SelectHeroIndex == mi_Index)
                m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = true;

            m_Button.interactable = false;
            m_ExpBar.Value = 1;

            if (m_ExpType == eExpType.Full)
            {
                mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
            }
            else if (m_ExpType == eExpType.MaxLevel)
            {
                mt_Exp.text = string.Format("<color=red>{0}</color>", "MAX");
            }


        }
        else
        {
            // Raw exp over the next threshold; 300 of 1200 gives a bar of 0.25.
            m_ExpBar.Value = (float)m_BaseObj.m_iHeroExp / (float)maxExp;

            if (m_ExpType == eExpType.Full)
            {
                if (m_InventoryUseFoodHeroPopup.mi_SelectHeroIndex == mi_Index)
                    m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = true;
                m_Button.interactable = false;

                m_ExpBar.Value = 1;
                mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
                return;
            }
            else if (m_ExpType == eExpType.MaxLevel)
            {
                if (m_InventoryUseFoodHeroPopup.mi_SelectHeroIndex == mi_Index)
                    m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = true;
                m_Button.interactable = false;

                m_ExpBar.Value = 1;
                mt_Exp.text = string.Format("<color=red>{0}</color>", "MAX");
                return;
            }
            else
            {
                // A hero that can still gain exp clears the flag and stays clickable; the preview
                // below needs a selected hero in the popup.
                if (m_InventoryUseFoodHeroPopup.mi_SelectHeroIndex == mi_Index)
                    m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = false;
                m_Button.interactable = true;
                if (m_InventoryUseFoodHeroPopup.m_SelectHeroBaseObj == null)
                {
                    return;
                }
                // The preview runs only on the selected hero's cell, matched by m_iVnum, and only
                // when food is pending.
                if (m_InventoryUseFoodHeroPopup.m_SelectHeroBaseObj.m_iVnum == m_BaseObj.m_iVnum && info.mi_AddExp != 0)
                {
                    int selectOldExp = m_BaseObj.mi_UIHeroExp;
                    // After this call the bar and level label read the preview values
                    // mi_UIHeroLevel and mi_UIHeroExp.
                    eExpType expType = m_BaseObj.UIAddHeroExp(info.mi_AddExp);
                    // The next threshold is taken at the preview level, without the end-of-table
                    // clamp used above.
                    maxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[m_BaseObj.mi_UIHeroLevel + 1];
                    mt_HeroLevel.SetText(m_BaseObj.mi_UIHeroLevel.ToString());

                    switch (expType)
                    {
                        case eExpType.Full:
                            m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = false;
                            m_ExpBar.Value = 1;
                            mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
                            break;
                        case eExpType.LevelUp:
                            // The effect plays only when the preview level differs from the last
                            // one shown, so refreshes at the same level do not repeat it.
                            if (m_BaseObj.mi_UIHeroLevel != mi_OldLevel)
                            {
                                CreateLevelUp();
                            }

                            mi_OldLevel = m_BaseObj.mi_UIHeroLevel;
                            m_ExpBar.Value = (float)m_BaseObj.mi_UIHeroExp / (float)maxExp;
                            break;
                        case eExpType.MaxLevel:
                            mt_HeroLevel.SetText(m_BaseObj.mi_UIHeroLevel.ToString());
                            // At max level the bar is shown empty.
                            m_ExpBar.Value = 0;
                            break;
                        case eExpType.None:
                            m_InventoryUseFoodHeroPopup.mb_SelectHeroMaxLevel = false;
                            m_ExpBar.Value = (float)m_BaseObj.mi_UIHeroExp / (float)maxExp;
                            break;
                    }

                    // Read by the food cells, whose countdown ends on MaxLevel or Full.
                    m_InventoryUseFoodHeroPopup.m_NowExpType = expType;
                }
            }


        }
    }

    /// <summary>
    /// Spawns the level-up cell as a child at the cell's local origin with unit scale, plays it,
    /// and adds a screen effect at the cell's world position.
    /// </summary>
    void CreateLevelUp()
    {
        EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UISOUND_E.LEVELUP, -1, false);
        GameObject go = (GameObject)Instantiate(mg_LevelUpCellPrefab, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.GetComponent<LevelUpCell>().Play();

        UIManager.s_Instance.ShowLevelUp01Eff(transform.position);
    }

    /// <summary>
    /// Compares the level stored by the last SettingCell with the last index of the level table.
    /// </summary>
    public bool isMaxLevel()
    {
        if (mi_Level >= EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hands this cell's index and hero to the popup as the new selection.
    /// </summary>
    public void Click()
    {
        m_InventoryUseFoodHeroPopup.setSelectHero(mi_Index, m_BaseObj);
    }


}
