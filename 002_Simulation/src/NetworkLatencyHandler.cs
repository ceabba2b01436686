/*
 * Routes a NetworkClient's connect and disconnect messages to the connection observer and logs
 * each error message by its NetworkError name. On each connect, the connection's maximum delay is
 * set to the stored value divided by 1000, so the default of 1 becomes 0.001.
 */
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

internal sealed class NetworkLatencyHandler
{
	private IConnectionCallbacks _networkStateObserver;
	private float _jitter = 1;
	
	public NetworkLatencyHandler(NetworkClient client, IConnectionCallbacks networkStateObserver) 		
	{
		_networkStateObserver = networkStateObserver;

		client.RegisterHandler (MsgType.Connect, OnShortJitterchange);
		client.RegisterHandler (MsgType.Disconnect, OnLongJitterchange);
		
		client.RegisterHandler (MsgType.Error, (c) =>
		{
			var nmsg = c.ReadMessage<ErrorMessage>();
			
			Utility.Console.Log(((NetworkError)nmsg.errorCode).ToString());
		});
	}
	
	/// <summary>
	/// Only affects connections made after this call, because the value is applied inside the
	/// connect handler.
	/// </summary>
	public void SetMaxDelay(float jitterAmount)
	{
		_jitter = jitterAmount;
	}
	
	void OnShortJitterchange(NetworkMessage netMsg)
	{
		_networkStateObserver.OnConnected();
		netMsg.conn.SetMaxDelay(_jitter / 1000f);
	}
	
	void OnLongJitterchange(NetworkMessage netMsg)
	{
		_networkStateObserver.OnDisconnected();
	}
}
