
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Type of data fetch.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from disk cache, and fallback to network only if data is
        /// missing or marked as stale.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Read only from network. The call will fail if the device is offline.
        /// </summary>
        ReadNetworkOnly,
    }
}
