using Network.Events;
using Svelto.Command;

internal interface IEventDispatcher
{
	void __n2e86a477797c7d8e55c2b9d3<T>(NetworkEvent networkEvent, ICommand command);

	void AddCommand<T>(NetworkEvent networkEvent, ICommand command);

	void __nac94fd978c27123f49a3240e(NetworkEvent networkEvent, SerializableBase data);

	void __n84f4ec17b88a0fbecd955219(NetworkEvent networkEvent, SerializableBase data);

	void SendEvent(NetworkEvent networkEvent, SerializableBase data);

	void SendEventToServer(NetworkEvent networkEvent, SerializableBase data);

	void SendReliableEvent(NetworkEvent networkEvent, SerializableBase data);

	void Send(NetworkEvent networkEvent, SerializableBase data);

	void Dispatch(NetworkEvent networkEvent, SerializableBase data);

	void Broadcast(NetworkEvent networkEvent, SerializableBase data);

	void SetExternalEvent(NetworkEvent networkEvent, SerializableBase data);

	void DispatchEvent<T>(NetworkEvent networkEvent, T sender, byte[] data);
}
