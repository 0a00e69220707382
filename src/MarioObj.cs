using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mario hero. finalEmily is the model shown only while its final skill plays; MarioPassive2 casts
/// the second passive when its summon falls.
/// </summary>
public class MarioObj : CharObj
{
    public GameObject finalEmily;

    public void MarioPassive2()
    {
        ProtoSkill passive2Skill = baseObj.GetSkill(eSkillType.PASSIVE2);
        if (passive2Skill == null || passive2Skill.learnSkill == false || IsDead())
            return;

        passive2Skill.GetHitPlayer(m_MainTarget, GetAllyCharList(), GetEnemyCharList());
        SkillProcess(passive2Skill, 0);
    }
}
