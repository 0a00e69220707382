/*
 * Input to GetCharPartySkillInfo: a hero vnum, its upgrade value, and one level per skill slot,
 * starting empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartySkillinfo
{
    public int vNum;
    public int upgrade;
    public List<int> skillLevelList = new List<int>();
}
