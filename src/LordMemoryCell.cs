/*
 * One row in the memory list. It shows a dialogue name, falling back to the raw name when no
 * translation exists, and on click asks LordMemoryPopup to play that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LordMemoryCell : MonoBehaviour
{
    public Text memoryName;

    MemoryData memoryData;
    
    public void OnVisible(MemoryData info)
    {
        memoryData = info;
        string str = Translation.GetStr(info.dialogueNameID);
        if(string.IsNullOrEmpty(str))
        {
            str = info.dialogueName;
        }
        memoryName.text = str;
    }

    public void ClickBtn()
    {
        UIManager.s_Instance.m_LordMemoryPopup.LoadDialogue(memoryData);
    }
}
