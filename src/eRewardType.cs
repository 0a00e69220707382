/// <summary>
/// Reward grades with Lose pinned at 0, followed by Normal 1 and Perfect 2.
/// </summary>
public enum eRewardType
{
    Lose = 0,

    Normal,

    Perfect,
}
