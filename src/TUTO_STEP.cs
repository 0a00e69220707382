/// <summary>
/// Tutorial ids of the party screen: arena defence selection follows the arena tutorial (42).
/// </summary>
public enum TUTO_STEP
{
    PARTY_FORMATION = 40,
    ARENA_DEFENSE_SELECT = 43,
}
