/*
 * Serializable records for group and memory data, where each MemoryElement holds a list of
 * MemoryData entries that carry dialogue ID lists; name strings default to "None" until filled.
 */
using System.Collections.Generic;

[System.Serializable]
public class GroupData
{
    public int groupID;
    public int groupNameID;

    public string groupName = "None";
}

[System.Serializable]
public class MemoryData
{
    public int tutoID;
    public int dialogueNameID;
    public List<int> dialogueID = new List<int>(); //대사 ID

    public string dialogueName = "None";
}

[System.Serializable]
public class MemoryElement
{
    public int groupNameID;

    public string groupName = "None";
    public List<MemoryData> memoryDataList = new List<MemoryData>();
}
