/*
 * Serializable containers for saved compose state: lists of sub-item indices, and a vnum paired
 * with a compose count.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AutoComposeData
{
    public List<int> mlst_SubItemIndex = new List<int>();
}

[Serializable]
public class AutoComposeData2
{
    public List<int> mlst_SubItemIndex = new List<int>();
    public List<int> mlst_SubItemIndex2 = new List<int>();
    public List<int> mlst_SubItemIndex3 = new List<int>();

}

[Serializable]
public class ComposeMaterials
{
    public int mi_Vnum;
    public int mi_ComposeCount;
}
