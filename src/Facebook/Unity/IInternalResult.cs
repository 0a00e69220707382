namespace Facebook.Unity
{
    /// <summary>
    /// Special interface for sending back results through a callback path.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback identifier.
        /// </summary>
        /// <value>The callback identifier.</value>
        string CallbackId { get; }
    }
}
