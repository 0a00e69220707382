/*
 * Two serializable wrappers, each holding a single list of ints created at construction.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelElement
{
    public List<int> level = new List<int>();    
}

[Serializable]
public class SummonSkillElement
{
    public List<int> skillSlot = new List<int>();
}
