using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEventsClient
	{
		///<summary>
		/// Loads a list of all the events defined for this game, and includes the players progress
		/// towards those events if they have it.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="callback">Callback.</param>
		void FetchAllEvents(DataSource source, Action<ResponseStatus,List<IEvent>> callback);

		/// <summary>
		/// Fetches a single event, showing its description, the current image url
		/// and the number of steps the player has made towards this event.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="callback">Callback.</param>
		void FetchEvent(DataSource source, string eventId, Action<ResponseStatus,IEvent> callback);

		/// <summary>
		/// Increment the current player's progress towards the specified event.
		/// </summary>
		/// <param name="eventId"> The event id </param>
		/// <param name="stepsToIncrement"> The amount to increment by.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
