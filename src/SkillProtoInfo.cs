/*
 * Serializable skill table records: per-skill settings, a list of initData and growData pairs for
 * each skill, and wrappers that hold lists of these.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SkillLevelElement
{
    /// <summary>
    /// Two independent lists. Nothing here keeps their lengths equal, so pairing a required level
    /// with a gold cost by index depends on how they are filled.
    /// </summary>
    public List<int> skillReqLevel = new List<int>();
    public List<int> skillGold = new List<int>();
}

[Serializable]
public class SkillInitData
{
    public float initData;
    public float growData;
}

[Serializable]
public class SkillElement
{
    public int heroID;
    public string heroName = "None";
    public int skillNameID;
    public string skillName = "None";
    public string skillIcon = "None";
    public bool bUsed;
    public int targetKind;
    public int maximizationType;

    public int skillType;
    public int skillDescriptID;
    public int skillValueDescID;

    public float skillCoolTime;
    public int targetType;
    public float targetRange;
    public float splashRange;
    public float bulletRange;
    public float lineRange;
    public float lineWidth;
    public float lineAngle;

    public float damageDiv;
    public List<SkillInitData> skillData = new List<SkillInitData>();
}

[Serializable]
public class SkillTableElement
{
    public List<SkillElement> skillElement = new List<SkillElement>();
}
