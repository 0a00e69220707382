namespace Facebook.Unity
{
    /// <summary>
    /// Same AccessToken property as IAccessTokenRefreshResult, but the two are unrelated beyond
    /// IResult.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
