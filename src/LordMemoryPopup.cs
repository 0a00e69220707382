/*
 * Lists the dialogue memories of one group that the player has unlocked and replays a chosen one.
 * SettingPopup filters the group's entries by a per-group rule and fills the scroller. Each
 * LordMemoryCell then sends its MemoryData back to LoadDialogue. Playback runs the entry's
 * dialogue IDs in order, each time waiting for the tutorial manager object to go inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LordMemoryPopup : UIPopup
{
    public ReuseableScroller dialogueScroller;
    public Text title;

    List<MemoryData> memoryInfoList = new List<MemoryData>();

    List<int> dialogueIDList = new List<int>();

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Closing returns to the user info popup and refreshes it.
    /// </summary>
    public void HidePopup()
    {
		UIManager.s_Instance.HidePopup (POPUPNAME_E.LordMemoryPopup);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UserInfoPopup, false);
        UIManager.s_Instance.m_UserInfoPopup.SettingPopup();
    }

    /// <summary>
    /// Returns with nothing changed if the memory manager is missing. A group key not in the table
    /// clears the list and scroller but keeps the old title. A known group outside 1 to 5 leaves
    /// the list empty.
    /// </summary>
    public void SettingPopup(int iGroup)
    {
        if (EpicTales.s_Instance.m_protoLordMemoryMgr == null)
            return;

        memoryInfoList.Clear();

        if (dialogueScroller != null)
            dialogueScroller.Clear();

        if (EpicTales.s_Instance.m_protoLordMemoryMgr.lordMemoryElementDic.ContainsKey(iGroup))
        {
            MemoryElement element = EpicTales.s_Instance.m_protoLordMemoryMgr.lordMemoryElementDic[iGroup];
            // An empty or missing translation falls back to the raw group name.
            string strGroup = Translation.GetStr(element.groupNameID);
            if (string.IsNullOrEmpty(strGroup))
            {
                strGroup = element.groupName;
            }
            title.text = strGroup;

            if(iGroup == 1)
            {
                for (int i = 0; i < element.memoryDataList.Count; i++)
                {
                    MemoryData memoryData = element.memoryDataList[i];
                    // In group 1, entries with a tutoID of 0 or less always show; the others show
                    // once IsTutorial is false for their ID.
                    if (memoryData.tutoID > 0)
                    {
                        if (!EpicTales.IsTutorial(memoryData.tutoID))
                        {
                            memoryInfoList.Add(memoryData);
                        }
                    }
                    else
                    {
                        memoryInfoList.Add(memoryData);
                    }
                }
            }
            else if(iGroup == 2)
            {
                for (int i = 0; i < element.memoryDataList.Count; i++)
                {
                    MemoryData memoryData = element.memoryDataList[i];
                    // Group 2 has three rules. A tutoID above 1000 is checked together with the
                    // first dialogue ID, exactly 600 derives both arguments, and anything else
                    // uses IsTutorial.
                    if (memoryData.tutoID > 1000)
                    {
                        if(EpicTales.s_Instance.GetNormalAdventureClear(memoryData.tutoID, memoryData.dialogueID[0]))
                        {
                            memoryInfoList.Add(memoryData);
                        }
                    }
                    else if(memoryData.tutoID == 600)
                    {
                        // For a dialogueID[0] of 603, iCheckIdx is 3 and the check becomes
                        // GetNormalAdventureClear(1003, 100312).
                        int iCheckIdx = memoryData.dialogueID[0] - 600;
                        if(EpicTales.s_Instance.GetNormalAdventureClear(1000 + iCheckIdx, 100000 + (iCheckIdx * 100) + 12))
                        {
                            memoryInfoList.Add(memoryData);
                        }
                    }
                    else if (!EpicTales.IsTutorial(memoryData.tutoID))
                    {
                        memoryInfoList.Add(memoryData);
                    }
                }
            }
            else if(iGroup == 3)
            {
                for (int i = 0; i < element.memoryDataList.Count; i++)
                {
                    MemoryData memoryData = element.memoryDataList[i];
                    // In groups 3 to 5, tutoID is passed on as iHeroIdx. Group 3 shows an entry
                    // only when baseObjDic has that key with an m_iGrade above 0.
                    int iHeroIdx = memoryData.tutoID;
                    if (EpicTales.s_Instance.baseObjDic.ContainsKey(iHeroIdx) && EpicTales.s_Instance.baseObjDic[iHeroIdx].m_iGrade > 0)
                    {
                        memoryInfoList.Add(memoryData);
                    }
                }
            }
            else if(iGroup == 4)
            {
                for (int i = 0; i < element.memoryDataList.Count; i++)
                {
                    MemoryData memoryData = element.memoryDataList[i];
                    int iHeroIdx = memoryData.tutoID;

                    if (!EpicTales.IsStepTutorial(iHeroIdx, eStageType.HeroStory))    // 튜토리얼을 안봤다면, 클리어 해당되지 않으면 보여주지 않기.
                    {
                        memoryInfoList.Add(memoryData);
                    }
                }
			}
			else if (iGroup == 5)
			{
				for (int i = 0; i < element.memoryDataList.Count; i++)
				{
					MemoryData memoryData = element.memoryDataList[i];
					int iHeroIdx = memoryData.tutoID;

					if (!EpicTales.IsStepTutorial(iHeroIdx, eStageType.Abyss))    // 튜토리얼을 안봤다면, 클리어 해당되지 않으면 보여주지 않기.
					{
						memoryInfoList.Add(memoryData);
					}
				}
			}

            CreateAndReset();
        }
        
        
    }

    /// <summary>
    /// Adds the entries in filtered order, then focuses the first row.
    /// </summary>
    void CreateAndReset()
    {
        for (int i = 0; i < memoryInfoList.Count; i++)
        {
            dialogueScroller.Add(memoryInfoList[i]);
        }

        dialogueScroller.FocusIndex(0);
    }

    /// <summary>
    /// Copies the ID list so that removing played IDs leaves data unchanged.
    /// </summary>
    public void LoadDialogue(MemoryData data)
    {
        dialogueIDList.Clear();
        dialogueIDList = new List<int>(data.dialogueID);

        StartCoroutine(CoLoadDialogue());
    }

    /// <summary>
    /// Plays the first ID if it exists in the dialogue table and waits while tutorialMgr stays
    /// active. It then drops that ID and starts a fresh coroutine for the rest. With [10, 11], it
    /// plays 10, waits, then plays 11. An ID missing from the table is skipped without waiting.
    /// </summary>
    IEnumerator CoLoadDialogue()
    {
        if(EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.ContainsKey(dialogueIDList[0]))
        {
            EpicTales.s_Instance.tutorialMgr.SetDialogueData(dialogueIDList[0], false);
            while (EpicTales.s_Instance.tutorialMgr.gameObject.activeSelf)
            {
                yield return null;
            }
        }

        dialogueIDList.RemoveAt(0);

        if (dialogueIDList.Count > 0)
            StartCoroutine(CoLoadDialogue());
    }
}
