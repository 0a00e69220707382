/// <summary>
/// Tutorial id during which the hero HERO_VNUM.DM_V_LINK shows grade 0 and 10 soul stones, the
/// hero the opening tutorial 0 hands out with 10 soul stones. IsTutorial takes the id as an int,
/// so it is an int constant.
/// </summary>
public class TutorialTypeAll
{
    public const int Dungeon = 0;
}
