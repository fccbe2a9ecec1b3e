using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>An interface to the Events service. This is supported on Android and iOS
    /// only. <see cref="GooglePlayGames.PlayGamesPlatform.Events"/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// To get a reference to the events client, use:
    /// <code>PlayGamesPlatform.Instance.Events;</code>
    /// </para>
    /// <para>The events API allows you to register a counter on the server. On the device,
    /// whenever the user performs an action you want to track, you can simply do:
    /// <c>IncrementEvent("my-event-id");</c> At the appropriate time, the client will send an
    /// update to the server with the new count for this event. (There's some batching
    /// magic happening to save battery and network).</para>
    /// <para>To compensate for potential lost updates (e.g. because the server was down), it
    /// is a good idea to occasionally fetch events from the server and reconcile any
    /// differences with the device count.The following methods can be used to load this
    /// state from the server:
    /// <see cref="GooglePlayGames.BasicApi.Events.IEventsClient.FetchAllEvents"/>
    /// <see cref="GooglePlayGames.BasicApi.Events.IEventsClient.FetchEvent"/>
    /// </para>
    /// </remarks>
    /// <example>
    /// <code>
    /// // Sample to load events from server.
    /// eventsClient.FetchAllEvents(DataSource.ReadCacheOrNetwork, (result, events) =>
    /// {
    ///     if (result != ResponseStatus.Success)
    ///     {
    ///         Debug.Log("Failed to fetch events.");
    ///         return;
    ///     }
    ///     foreach (var e in events)
    ///     {
    ///         Debug.Log(e.Name + ": " + e.CurrentCount);
    ///     }
    /// });
    /// </code>
    /// </example>
    public interface IEventsClient
    {
        /// <summary>Gets the events for the current player.
        /// This method is asynchronous and will call the given callback with the results.
        /// </summary>
        /// <param name="source">Data source to use.</param>
        /// <param name="callback">Callback to invoke when data is fetched.</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>Gets the event for the current player.
        /// Callback returns an event with the most up-to-date events, or null if no matching
        /// event found.
        /// <param name="source">Data source to use.</param>
        /// <param name="eventId">ID of event to fetch.</param>
        /// <param name="callback">Callback to invoked when the data is fetched.</param>
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>Increments the event for the currently signed-in player.</summary>
        /// This method increments the event locally and the client will handle batching
        /// and sending the event to the server.
        /// <param name="eventId">ID of event to increment.</param>
        /// <param name="stepsToIncrement">Number of steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
