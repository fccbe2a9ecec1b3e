#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary> The listener used to listen for endpoint related events. </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// The endpoint has been found. Tell the user about it with a call to
        /// RequestConnection.
        /// </summary>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// The discovered endpoint is no longer available to initiate connections. This
        /// could be due to an explicit call to StopDiscovery or because the
        /// endpoint has stopped advertising.
        /// </summary>
        /// <remarks> If StopDiscovery was invoked this class will not be called back.
        /// This only represents unexpected disappearances of remote endpoints.
        /// </remarks>
        void OnEndpointLost(string lostEndpointId);
    }
}

#endif
