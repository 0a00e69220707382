/// <summary>
/// Grade given to hero story enemies by level band. HeroStoryStageCell unlocks one skill table per
/// grade point (grade > j for j in 0..4), so FIRST is 0 and SIXTH, 5, unlocks all five.
/// </summary>
public enum HEROSTORY_AI_GRADE
{
    FIRST,
    SECOND,
    THERDE,
    FORTH,
    FIFTH,
    SIXTH,
}
