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
	void BindCommand(NetworkEvent networkEvent, ICommand command);	void BindCommand<T>(NetworkEvent networkEvent, Svelto.Command.ICommand command) where T : SerializableBase;
	/// <summary>
	/// Entry points differ only by addressing: a single player, team or squad id, an index, an
	/// array of ids, no target at all, or a raw payload of T with its bytes.
	/// </summary>
	void SendIndexed(NetworkEvent networkEvent, Int32 playerId, SerializableBase data);	void SendIndexedArray(NetworkEvent networkEvent, Int32[] playerIds, SerializableBase data);	void SendPayload(NetworkEvent networkEvent, SerializableBase data);	void SendIndexedIfNonZero(NetworkEvent networkEvent, Int32 teamId, SerializableBase data);	void SendIndexedCopy(NetworkEvent networkEvent, Int32 index, SerializableBase data);	void SendArrayCopy(NetworkEvent networkEvent, Int32[] teamIds, SerializableBase data);	void SendPayloadCopy(NetworkEvent networkEvent, SerializableBase data);	void SendIndexedNonZeroCopy(NetworkEvent networkEvent, Int32 squadId, SerializableBase data);	void SendPayloadAlt(NetworkEvent networkEvent, SerializableBase data);	void SendIndexedNonZeroAlt(NetworkEvent networkEvent, Int32 index, SerializableBase data);	void DispatchEvent<T>(NetworkEvent networkEvent, T payload, Byte[] bytes);
}
