namespace GooglePlayGames
{
    /// <summary>
    /// A factory for platform specific objects.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Both members are factories for platform objects; the caller chooses reset for each token
        /// client.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
