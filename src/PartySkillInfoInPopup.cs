/*
 * Fills a scroller with party skill lines for one side of a battle: the player's party when bUser
 * is true, otherwise the opponent in Arena or HeroStory stages. Each hero becomes a PartySkillinfo
 * holding vnum, upgrade and one level per skill. UIManager.GetCharPartySkillInfo turns that into
 * strings, and each string becomes its own PartySkillInfoCellInfo row, so one hero can produce
 * several rows or none. SettingPopup stores the side flag and rebuilds the list in one call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartySkillInfoInPopup : MonoBehaviour
{
	public ReuseableScroller scroller;

    /// <summary>
    /// True lists the player's own party; false lists the opponent.
    /// </summary>
    bool bUserFlag;

	public void SettingPopup(bool bUser)
	{
        bUserFlag = bUser;

        SettingScroller();
    }

    public void HidePopup()
    {
        gameObject.SetActive(false);
    }

    void SettingScroller()
	{
        scroller.Clear();

        // Without an EpicTales instance the scroller stays cleared.
        if (EpicTales.s_Instance != null)
        {
            if (bUserFlag)
            {
                // Empty slots with vnum 0 are skipped; skill levels come from each skill slot of
                // the hero's baseObjDic entry.
                for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
                {
                    int vNum = EpicTales.s_Instance.m_heroVnum[i];
                    if (vNum == 0)
                        continue;

                    PartySkillinfo info = new PartySkillinfo();
                    info.vNum = vNum;
                    info.upgrade = EpicTales.s_Instance.baseObjDic[vNum].m_iUpgrade;
                    for (int j = 0; j < EpicTales.s_Instance.baseObjDic[vNum].skillSlot.Length; j++)
                        info.skillLevelList.Add(EpicTales.s_Instance.baseObjDic[vNum].skillSlot[j].m_iLevel);

                    List<string> infoList = UIManager.s_Instance.GetCharPartySkillInfo(info);
                    // A null or empty result adds no rows for that hero.
                    if (infoList != null && infoList.Count > 0)
                    {
                        for (int j = 0; j < infoList.Count; j++)
                        {
                            PartySkillInfoCellInfo cellInfo = new PartySkillInfoCellInfo();
                            cellInfo.vNum = vNum;
                            cellInfo.grade = EpicTales.s_Instance.baseObjDic[vNum].m_iGrade;
                            cellInfo.partySkillInfo = infoList[j];

                            scroller.Add(cellInfo);
                        }
                    }
                }
            }
            else
            {
                // Only Arena and HeroStory build an opponent list; any other stage type leaves the
                // scroller empty.
                switch (EpicTales.s_Instance.stageInfo.stageType)
                {
                    case eStageType.Arena:
                        // The opponent is the arena partner at clickPartnerIdx; its skill values
                        // are cast to int to form the levels.
                        List<ArenaSystem.ArenaHero> memberList = EpicTales.s_Instance.m_ArenaPartner[UIManager.s_Instance.m_ArenaMenu.clickPartnerIdx].heroList;
                        for (int i = 0; i < memberList.Count; i++)
                        {
                            if (memberList[i].HeroId == 0)
                                continue;

                            PartySkillinfo info = new PartySkillinfo();
                            info.vNum = memberList[i].HeroId;
                            info.upgrade = memberList[i].HeroUpGrade;
                            for (int j = 0; j < memberList[i].HeroSkill.Count; j++)
                                info.skillLevelList.Add((int)memberList[i].HeroSkill[j]);

                            List<string> infoList = UIManager.s_Instance.GetCharPartySkillInfo(info);
                            if (infoList != null && infoList.Count > 0)
                            {
                                for (int j = 0; j < infoList.Count; j++)
                                {
                                    PartySkillInfoCellInfo cellInfo = new PartySkillInfoCellInfo();
                                    cellInfo.vNum = info.vNum;
                                    cellInfo.partySkillInfo = infoList[j];
                                    cellInfo.grade = memberList[i].HeroGrade;

                                    scroller.Add(cellInfo);
                                }
                            }
                        }
                        break;
                    case eStageType.HeroStory:
                        // The element is looked up by iStageIdx, while the level scaling below
                        // uses iStageNum.
                        StageElement element = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);

                        // A positive GroupNo selects the story partner with that Id, a negative
                        // one uses the stage's own enemies, and 0 adds nothing.
                        if (element.GroupNo > 0)
                        {
                            for (int i = 0; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++)
                            {
                                if (EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == element.GroupNo)
                                {
                                    List<ArenaSystem.ArenaStoryHeroDTO> StoryheroIds = EpicTales.s_Instance.m_ArenaStoryPartner[i].heroList;
                                    for (int j = 0; j < StoryheroIds.Count; j++)
                                    {
                                        if (StoryheroIds[j].HeroId == 0)
                                            continue;

                                        PartySkillinfo info = new PartySkillinfo();
                                        info.vNum = StoryheroIds[j].HeroId;
                                        info.upgrade = StoryheroIds[j].HeroUpGrade;
                                        for (int k = 0; k < StoryheroIds[j].HeroSkill.Count; k++)
                                            info.skillLevelList.Add((int)StoryheroIds[j].HeroSkill[k]);

                                        List<string> infoList = UIManager.s_Instance.GetCharPartySkillInfo(info);

                                        if (infoList != null && infoList.Count > 0)
                                        {
                                            for (int k = 0; k < infoList.Count; k++)
                                            {
                                                PartySkillInfoCellInfo cellInfo = new PartySkillInfoCellInfo();
                                                cellInfo.vNum = info.vNum;
                                                cellInfo.partySkillInfo = infoList[k];
                                                cellInfo.grade = StoryheroIds[j].HeroGrade;

                                                scroller.Add(cellInfo);
                                            }
                                        }
                                    }

                                    // Stops at the first partner whose Id matches.
                                    break;
                                }
                            }
                        }
                        else if (element.GroupNo < 0)
                        {
                            // Enemies come from the last round of the stage; their grade list also
                            // fills the upgrade field.
                            List<int> heroIds = EpicTales.s_Instance.stageInfo.roundInfo[EpicTales.s_Instance.stageInfo.roundInfo.Count - 1].enemyID;
                            List<int> heroGrades = EpicTales.s_Instance.stageInfo.roundInfo[EpicTales.s_Instance.stageInfo.roundInfo.Count - 1].enemyGrade;

                            for (int i = 0; i < heroIds.Count; i++)
                            {
                                if (heroIds[i] == 0)
                                    continue;

                                PartySkillinfo info = new PartySkillinfo();
                                info.vNum = heroIds[i];
                                info.upgrade = heroGrades[i];

                                // order is iStageNum modulo 400101; orders 0 to 10 scale the last
                                // round's enemy level down and round up, so level 7 with order 5
                                // gives CeilToInt(2.8) = 3 and level 13 with order 0 gives 2,
                                // while any other order keeps the level unchanged.
                                int order = EpicTales.s_Instance.stageInfo.iStageNum % 400101;
                                int level = element.roundElement[element.roundElement.Count - 1].EnemyLevelList[i];
                                if (order == 0 || order == 1)
                                    level = Mathf.CeilToInt(level * 0.1f);
                                else if (order == 2 || order == 3)
                                    level = Mathf.CeilToInt(level * 0.2f);
                                else if (order == 4)
                                    level = Mathf.CeilToInt(level * 0.3f);
                                else if (order == 5)
                                    level = Mathf.CeilToInt(level * 0.4f);
                                else if (order == 6)
                                    level = Mathf.CeilToInt(level * 0.5f);
                                else if (order == 7)
                                    level = Mathf.CeilToInt(level * 0.6f);
                                else if (order == 8)
                                    level = Mathf.CeilToInt(level * 0.7f);
                                else if (order == 9)
                                    level = Mathf.CeilToInt(level * 0.8f);
                                else if (order == 10)
                                    level = Mathf.CeilToInt(level * 0.9f);

                                // Every skill slot of the enemy gets the same scaled level.
                                for (int j = 0; j < EpicTales.s_Instance.baseObjDic[info.vNum].skillSlot.Length; j++)
                                    info.skillLevelList.Add(level);                                

                                List<string> infoList = UIManager.s_Instance.GetCharPartySkillInfo(info);

                                if (infoList != null && infoList.Count > 0)
                                {
                                    for (int j = 0; j < infoList.Count; j++)
                                    {
                                        PartySkillInfoCellInfo cellInfo = new PartySkillInfoCellInfo();
                                        cellInfo.vNum = info.vNum;
                                        cellInfo.partySkillInfo = infoList[j];
                                        cellInfo.grade = heroGrades[i];

                                        scroller.Add(cellInfo);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }        

        // The list is focused on its first row on every path, including when it is empty.
        scroller.FocusIndex(0);
    }
}
