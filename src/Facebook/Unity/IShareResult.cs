namespace Facebook.Unity
{
    /// <summary>
    /// PostId identifies the shared story; check Error and Cancelled from IResult first.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post id of shared story
        /// </summary>
        /// <value>The post id of the shared story.</value>
        string PostId { get; }
    }
}
