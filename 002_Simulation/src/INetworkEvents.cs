using System;
using System.Collections.Generic;
using Network.Events;
using Network.UNet;
using Svelto.Command;
using UnityEngine.Networking;

internal sealed class INetworkEvents : IEventDispatcher
{
	private const short EventMessageTypeBase = 1000;

	private readonly CommandDispatcher _commandDispatcher = new CommandDispatcher();

	private readonly Dictionary<NetworkEvent, Type> _payloadTypes = new Dictionary<NetworkEvent, Type>();

	private readonly List<NetworkClient> _listenedClients = new List<NetworkClient>();

	private NetworkEventDispatcher _localDispatcher;

	public NetworkEventDispatcher atij
	{
		private get { return _localDispatcher; }
		set { _localDispatcher = value; }
	}

	public void AddCommand<T>(NetworkEvent networkEvent, ICommand command)
	{
		_commandDispatcher.Add(networkEvent, command);
		_payloadTypes[networkEvent] = typeof(T);
		ListenToClients();
	}

	public void SendUnreliableEvent(NetworkEvent networkEvent, SerializableBase data)
	{
		SendPayload(networkEvent, data.Serialize(), DefaultNetworkChannels.UnreliableChannel);
	}

	public void SendEvent(NetworkEvent networkEvent, SerializableBase data)
	{
		SendPayload(networkEvent, data.Serialize(), DefaultNetworkChannels.ReliableChannel);
	}

	public void DispatchEvent<T>(NetworkEvent networkEvent, T sender, byte[] data)
	{
		SendPayload(networkEvent, data, DefaultNetworkChannels.ReliableChannel);
	}

	private void SendPayload(NetworkEvent networkEvent, byte[] data, DefaultNetworkChannels channel)
	{
		ListenToClients();
		for (int i = 0; i < NetworkClient.allClients.Count; i++)
		{
			NetworkClient client = NetworkClient.allClients[i];
			if (client.isConnected)
			{
				client.SendByChannel((short)(EventMessageTypeBase + (int)networkEvent), new EventMessage(data), (int)channel);
				return;
			}
		}
	}

	private void ListenToClients()
	{
		for (int i = 0; i < NetworkClient.allClients.Count; i++)
		{
			NetworkClient client = NetworkClient.allClients[i];
			if (_listenedClients.Contains(client))
			{
				continue;
			}
			_listenedClients.Add(client);
			foreach (NetworkEvent networkEvent in Enum.GetValues(typeof(NetworkEvent)))
			{
				NetworkEvent received = networkEvent;
				client.RegisterHandler((short)(EventMessageTypeBase + (int)networkEvent), message => OnEventReceived(received, message.ReadMessage<EventMessage>().data));
			}
		}
	}

	private void OnEventReceived(NetworkEvent networkEvent, byte[] data)
	{
		Type payloadType;
		if (_payloadTypes.TryGetValue(networkEvent, out payloadType) && typeof(SerializableBase).IsAssignableFrom(payloadType))
		{
			SerializableBase payload = Activator.CreateInstance(payloadType, new object[] { data }) as SerializableBase;
			_commandDispatcher.Dispatch(networkEvent, new object[] { payload });
		}
		else
		{
			_commandDispatcher.Dispatch(networkEvent);
		}
		if (_localDispatcher != null)
		{
			_localDispatcher.DispatchEvent(networkEvent, data, data);
		}
	}

	private sealed class EventMessage : UnityEngine.Networking.MessageBase
	{
		public byte[] data;

		public EventMessage()
		{
		}

		public EventMessage(byte[] data)
		{
			this.data = data;
		}
	}
}
