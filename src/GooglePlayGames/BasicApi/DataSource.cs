namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies the preferred behavior when refreshing object metadata.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache if possible, otherwise from the network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Only load data from the network.
        /// </summary>
        ReadNetworkOnly,
    }
}
