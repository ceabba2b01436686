/*
 * Contract linking NetworkEvent values to ICommand handlers and accepting event data; the
 * implementer decides how each received event reaches the subscribed commands.
 */
using System;
using Network.Events;
using Svelto.Command;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface NetworkEventDispatcher
{
	/// <summary>
	/// The generic overload adds a type argument T, constrained by the where clause to
	/// SerializableBase, alongside the event and command.
	/// </summary>
	void Subscribe(NetworkEvent networkEvent, ICommand command);	void Subscribe<T>(NetworkEvent networkEvent, Svelto.Command.ICommand command) where T : SerializableBase;
	/// <summary>
	/// Entry points differ only by addressing: a single player, team or squad id, an index, an
	/// array of ids, no target at all, or a raw payload of T with its bytes.
	/// </summary>
	void OnPlayerEvent(NetworkEvent networkEvent, Int32 playerId, SerializableBase data);	void OnPlayerArrayEvent(NetworkEvent networkEvent, Int32[] playerIds, SerializableBase data);	void OnPlayerSimpleEvent(NetworkEvent networkEvent, SerializableBase data);	void OnTeamEvent(NetworkEvent networkEvent, Int32 teamId, SerializableBase data);	void OnTeamIndexEvent(NetworkEvent networkEvent, Int32 index, SerializableBase data);	void OnTeamArrayEvent(NetworkEvent networkEvent, Int32[] teamIds, SerializableBase data);	void OnTeamSimpleEvent(NetworkEvent networkEvent, SerializableBase data);	void OnSquadEvent(NetworkEvent networkEvent, Int32 squadId, SerializableBase data);	void OnSquadSimpleEvent(NetworkEvent networkEvent, SerializableBase data);	void OnSquadIndexedEvent(NetworkEvent networkEvent, Int32 index, SerializableBase data);	void OnRawEvent<T>(NetworkEvent networkEvent, T payload, Byte[] bytes);
}
