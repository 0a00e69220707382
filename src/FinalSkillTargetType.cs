/// <summary>
/// The final-skill target types that SkillBtn lets the player aim in the Abyss. They are values of
/// the skill's m_iTargetType, so each is the matching eTargetType number: the area on the field
/// (ENEMYCENTER, 4) and the area over the player's own team (PARTY, 5).
/// </summary>
public enum FinalSkillTargetType
{
    AREA_FRAY_PLANE = (int)eTargetType.ENEMYCENTER,
    AREA_PLAYER_TEAM4 = (int)eTargetType.PARTY,
}
