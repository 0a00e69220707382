/*
 * Serializable skill buff data: ProtoSkillInfo carries damage, timing and buff types plus a list
 * of per-level BuffLevel entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BuffLevel
{
    public int groupNo = 0;
    public eBuffType buffType = eBuffType.None;
    public eBuffLevelType buffLevelType;
    public float buffLevelVal = 0;
    public float val = 0;
    public float time = 0;
    public bool clear = false;
}
[System.Serializable]
public class ProtoSkillInfo
{
    public int groupNo = 0;
    public eBuffType buffType = eBuffType.None;
    public eBuffType buffType2 = eBuffType.None;
    public float damage = 0;
    public float tempDamage = 0;

    public float time = 0;
    public bool clear = false;


    /// <summary>
    /// Fixed five-element array, allocated zeroed so indexed writes need no allocation first.
    /// </summary>
    public float[] val = new float[5];

    /// <summary>
    /// Starts as an empty list, so entries can be appended without a null check.
    /// </summary>
    public List<BuffLevel> buffLevelList = new List<BuffLevel>();
}
