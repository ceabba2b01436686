using Svelto.Ticker;
using UnityEngine;
using UnityEngine.Networking;

internal sealed class ConnectionMonitor : ITickable
{
	private const float ConnectTimeoutSeconds = 10f;

	private NetworkClient _client;
	private bool _isConnected;
	private bool _isConnecting;
	private float _connectingTime;
	private int _attempts;

	public void Connect(string host, int port, NetworkConfig config)
	{
		if (_client == null)
		{
			_client = new NetworkClient();
			_client.RegisterHandler(MsgType.Connect, OnClientConnected);
			_client.RegisterHandler(MsgType.Disconnect, OnClientDisconnected);
		}
		_isConnecting = true;
		_connectingTime = 0f;
		CountAttempt();
		_client.Connect(host, port);
	}

	public void OnConnectionChanged(bool connected)
	{
		_isConnecting = false;
		if (connected)
		{
			_isConnected = true;
			_attempts = 0;
			return;
		}
		_isConnected = false;
	}

	public void CountAttempt()
	{
		_attempts++;
	}

	public void Tick(float deltaSec)
	{
		if (!_isConnecting)
		{
			return;
		}
		_connectingTime += deltaSec;
		if (_connectingTime >= ConnectTimeoutSeconds)
		{
			OnConnectionChanged(false);
		}
	}

	private void OnClientConnected(NetworkMessage message)
	{
		OnConnectionChanged(true);
	}

	private void OnClientDisconnected(NetworkMessage message)
	{
		OnConnectionChanged(false);
	}
}
