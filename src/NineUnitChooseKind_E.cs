public enum NineUnitChooseKind_E
{
    /// <summary>
    /// The only member, and also the default value since it is zero.
    /// </summary>
    PartyGuide = 0,
}
