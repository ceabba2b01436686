/*
 * Routes network events in both directions. Outgoing Send methods serialize a payload once and
 * pass the bytes to the injected event dispatcher, once per target index. Incoming DispatchEvent
 * looks up the payload type bound to the event, rebuilds the payload from the bytes, and runs the
 * bound command through a private CommandDispatcher. A command must be bound with BindCommand
 * before its event arrives.
 */
using System;
using System.Collections.Generic;
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class NetworkEventRouter : NetworkEventDispatcher
{
    private CommandDispatcher _commandDispatcher;
    private IEventDispatcher _eventDispatcher;
    /// <summary>
    /// Payload type for each event; typeof(object) marks an event whose command takes no payload.
    /// </summary>
    private Dictionary<NetworkEvent, Type> _payloadTypes = new Dictionary<NetworkEvent, Type>();

    public NetworkEventRouter()
    {
        _commandDispatcher = new CommandDispatcher();
    }

    [Inject]
    public IEventDispatcher EventDispatcher
    {
        private get { return _eventDispatcher; }
        set { _eventDispatcher = value; }
    }

    public void BindCommand(NetworkEvent networkEvent, ICommand command)
    {
        _commandDispatcher.Add(networkEvent, command);
        // Replaces any earlier type binding, so this event is dispatched without a payload.
        _payloadTypes[networkEvent] = typeof(object);
    }

    public void BindCommand<T>(NetworkEvent networkEvent, ICommand command) where T : SerializableBase
    {
        _commandDispatcher.Add(networkEvent, command);

        // Binding the same event again replaces its payload type.
        if (_payloadTypes.ContainsKey(networkEvent))
            _payloadTypes[networkEvent] = typeof(T);
        else
            _payloadTypes.Add(networkEvent, typeof(T));
    }

    public void SendIndexed(NetworkEvent networkEvent, int index, SerializableBase payload)
    {
        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendIndexedArray(NetworkEvent networkEvent, int[] indices, SerializableBase payload)
    {
        byte[] data = payload.Serialize();
        // The bytes are serialized once and reused for every index; an empty array sends nothing.
        foreach (int index in indices)
            EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendPayload(NetworkEvent networkEvent, SerializableBase payload)
    {
        byte[] data = payload.Serialize();
        // Sends without a target use index 0.
        EventDispatcher.DispatchEvent<int>(networkEvent, 0, data);
    }

    public void SendIndexedIfNonZero(NetworkEvent networkEvent, int index, SerializableBase payload)
    {
        // An index of zero sends nothing.
        if (index == 0)
            return;

        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendIndexedCopy(NetworkEvent networkEvent, int index, SerializableBase payload)
    {
        byte[] data = payload.Serialize();
        // Behaves the same as SendIndexed.
        EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendArrayCopy(NetworkEvent networkEvent, int[] indices, SerializableBase payload)
    {
        // Behaves the same as SendIndexedArray.
        byte[] data = payload.Serialize();
        foreach (int index in indices)
            EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendPayloadCopy(NetworkEvent networkEvent, SerializableBase payload)
    {
        // Behaves the same as SendPayload.
        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, 0, data);
    }

    public void SendIndexedNonZeroCopy(NetworkEvent networkEvent, int index, SerializableBase payload)
    {
        // Behaves the same as SendIndexedIfNonZero.
        if (index == 0)
            return;

        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void SendPayloadAlt(NetworkEvent networkEvent, SerializableBase payload)
    {
        // Behaves the same as SendPayload.
        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, 0, data);
    }

    public void SendIndexedNonZeroAlt(NetworkEvent networkEvent, int index, SerializableBase payload)
    {
        // Behaves the same as SendIndexedIfNonZero.
        if (index == 0)
            return;

        byte[] data = payload.Serialize();
        EventDispatcher.DispatchEvent<int>(networkEvent, index, data);
    }

    public void DispatchEvent<T>(NetworkEvent networkEvent, T sender, byte[] data)
    {
        // Events with no binding are dropped without notice.
        if (_payloadTypes.ContainsKey(networkEvent))
        {
            if (typeof(SerializableBase).IsAssignableFrom(_payloadTypes[networkEvent]))
            {
                // The bound type needs a public constructor that takes the byte array, or
                // Activator.CreateInstance throws. Example: for an event bound to T, the bytes
                // become new T(data), and that object is the command's single argument.
                var payload = Activator.CreateInstance(_payloadTypes[networkEvent], new object[] { data }) as SerializableBase;
                _commandDispatcher.Dispatch(networkEvent, new object[] { payload });
            }
            else
            {
                // Bindings without a payload run the command with no arguments and ignore the
                // bytes.
                _commandDispatcher.Dispatch(networkEvent);
            }
        }
    }
}
