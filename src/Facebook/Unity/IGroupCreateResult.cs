namespace Facebook.Unity
{
    /// <summary>
    /// It extends IResult; GroupId is read-only and exposed through a getter alone.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        /// <value>The group identifier.</value>
        string GroupId { get; }
    }
}
