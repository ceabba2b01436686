using Network.Events;
using Svelto.Command;

internal interface IEventDispatcher
{
	void AddCommand<T>(NetworkEvent networkEvent, ICommand command);

	void __n84f4ec17b88a0fbecd955219(NetworkEvent networkEvent, SerializableBase data);

	void SendEvent(NetworkEvent networkEvent, SerializableBase data);

	void DispatchEvent<T>(NetworkEvent networkEvent, T sender, byte[] data);
}
