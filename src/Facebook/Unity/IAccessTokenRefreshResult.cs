namespace Facebook.Unity
{
    /// <summary>
    /// It inherits Error and Cancelled from IResult; check them before using AccessToken.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token from the result.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
