/*
 * Shows one dialogue key number in a scroller cell and, when clicked, passes that key to
 * tutorialMgr.SetDialogueData with false.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueTestCell : MonoBehaviour
{
    public Text keyText;

    private DialogueTestCellInfo myInfo;

    public void OnVisible(DialogueTestCellInfo info)
    {
        myInfo = info;
        keyText.text = info.keyNum.ToString();
    }

    public void ClickBtn()
    {
        EpicTales.s_Instance.tutorialMgr.SetDialogueData(myInfo.keyNum, false);
    }
}
