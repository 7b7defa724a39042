/*
 * Declares callback-based fetches of all events or of one event by id, each with a DataSource
 * choice, plus incrementing an event by an unsigned step count.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
