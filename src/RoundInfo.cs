/*
 * Plain Unity-serializable record for one round: background and front names, round and background
 * numbers, round time, per-enemy lists, a boss slot and a dead list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RoundInfo 
{
    public string sBgName = string.Empty;

    public string sFrontName = string.Empty;

    public int iRoundNum;
    public int iBgNum;

    public float fRoundTime;

    public List<int> enemyID = new List<int>();
    public List<int> enemyGrade = new List<int>();
    public List<int> enemyLevel = new List<int>();
    public List<float> enemyBig = new List<float>();
    public List<float> enemyHp = new List<float>();
    public int iBossSlot;
    public List<int> dead = new List<int>();
}
