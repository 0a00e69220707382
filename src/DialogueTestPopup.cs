/*
 * Fills a reusable scroller with one cell per dialogue key, in ascending key order, and hides its
 * own GameObject on HidePopup. SettingPopup clears the scroller and focuses index 0 before adding
 * any cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueTestPopup : MonoBehaviour
{
    public ReuseableScroller dialogueScroller;

    public void SettingPopup()
    {
        SettingCell();
    }

    private void SettingCell()
    {
        dialogueScroller.Clear();

        dialogueScroller.FocusIndex(0);

		// Keys are copied out of dialogueElementDic and sorted, because dictionary order is not
		// guaranteed.
		List<int> dialogueList = new List<int>(EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.Keys);
		dialogueList.Sort();

		for (int i = 0; i < dialogueList.Count; i++)
        {
            DialogueTestCellInfo info = new DialogueTestCellInfo();

            info.idx = i;
            info.keyNum = dialogueList[i];

            dialogueScroller.Add(info);
        }
    }

    public void HidePopup()
    {
        this.gameObject.SetActive(false);
    }
}
