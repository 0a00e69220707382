namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Adds mobile-only callbacks to IFacebookCallbackHandler; each receives the native library's
    /// result as a single string.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        /// <summary>
        /// Callback for the app invite dialog.
        /// </summary>
        /// <param name="message">Result message from the native library.</param>
        void OnAppInviteComplete(string message);

        /// <summary>
        /// Callback to return the result of FetchDeferredAppLinkData()
        /// </summary>
        /// <param name="message">Result message from the native library.</param>
        void OnFetchDeferredAppLinkComplete(string message);

        /// <summary>
        /// Callback to return the result of RefreshCurrentAccessToken()
        /// </summary>
        /// <param name="message">Result message from the native library.</param>
        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
