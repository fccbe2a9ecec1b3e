#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>An enumeration of the response statuses.</summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The initialization was successful and the API is useable.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The initialization failed, but could be resolved by a version update.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// The initialization failed due to an internal error.
        /// </summary>
        InternalError = 2
    }
}

#endif
