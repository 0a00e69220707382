/*
 * Holds one party skill row: hero vnum, the grade that picks the icon, and one line of text.
 */
using UnityEngine;

public class PartySkillInfoCellInfo
{
    public int vNum;
    public int grade;
    public string partySkillInfo = string.Empty;
}
