#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The listener used to listen for messages from a {@link
    /// ConnectionResponse#getRemoteEndpointId()}.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Invoked when a message is received from a remote endpoint.
        /// </summary>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Invoked when a remote endpoint is disconnected or the connection is
        /// lost.
        /// </summary>
        /// <remarks>
        /// <para>Specifically, this callback will be invoked under two circumstances: </para>
        /// <para>
        /// 1.) After a remote endpoint invokes disconnect
        /// </para>
        /// <para>
        /// 2.) The connection is labeled as stale by Nearby Connections.This will likely be
        /// because the remote endpoint does not have a clean shutdown path.
        /// </para>
        /// </remarks>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}

#endif
