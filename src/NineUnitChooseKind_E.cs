public enum NineUnitChooseKind_E
{
    /// <summary>
    /// PartyGuide is zero and so also the default value.
    /// </summary>
    PartyGuide = 0,
    BEFORE_BATTLE = 1,
}
