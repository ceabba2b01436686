using Network.Events;
using Svelto.Command;

internal interface IEventDispatcher
{
	void AddCommand<T>(NetworkEvent networkEvent, ICommand command);

	void SendUnreliableEvent(NetworkEvent networkEvent, SerializableBase data);

	void SendEvent(NetworkEvent networkEvent, SerializableBase data);

	void DispatchEvent<T>(NetworkEvent networkEvent, T sender, byte[] data);
}
