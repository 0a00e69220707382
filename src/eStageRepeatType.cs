/// <summary>
/// Once is -1 and Infinite is 0, so RepeatOne to RepeatFive take 1 to 5, equal to their repeat
/// counts.
/// </summary>
public enum eStageRepeatType
{
    /// <summary>
    /// RepeatType.Once.
    /// </summary>
    Once = -1,

    /// <summary>
    /// RepeatType.Infinite.
    /// </summary>
    Infinite = 0,

    /// <summary>
    /// RepeatType.RepeatOne.
    /// </summary>
    RepeatOne,

    /// <summary>
    /// RepeatType.RepeatTwo.
    /// </summary>
    RepeatTwo,

    /// <summary>
    /// RepeatType.RepeatThree.
    /// </summary>
    RepeatThree,

    /// <summary>
    /// RepeatType.RepeatFour.
    /// </summary>
    RepeatFour,

    /// <summary>
    /// RepeatType.RepeatFive.
    /// </summary>
    RepeatFive    
}
