using System;

internal class ChatChannel
{
	private readonly string _name;

	private readonly ChatColourKey _colourKey;

	private readonly string _password;

	private bool _muted;

	public ChatChannel(string name, ChatColourKey colourKey, string password)
	{
		_name = name;
		_colourKey = colourKey;
		_password = password;
	}

	public string GetName()
	{
		return _name;
	}

	public string GetPassword()
	{
		return _password;
	}

	public ChatColourKey GetColourKey()
	{
		return _colourKey;
	}

	public bool IsMuted()
	{
		return _muted;
	}

	public void SetMuted(bool muted)
	{
		_muted = muted;
	}

	public void Send(WhisperChatMessageData data, WeakAction<WhisperChatMessageData> onSuccess)
	{
		ChatClient client = CacheHub.Instance().GetConcreteCache();
		Action<Exception> onServiceFailure = delegate(Exception exception)
		{
			Utility.Console.LogException(exception);
		};
		if (_colourKey == ChatColourKey.Private)
		{
			client.JoinChannel(_name, data.Text, Guid.NewGuid().ToString(), onServiceFailure);
			onSuccess.Invoke(data);
			return;
		}
		client.SendChatMessage(_name, _colourKey, data, new WeakAction<dhq>(delegate(dhq sent)
		{
			onSuccess.Invoke(data);
		}), new WeakAction<ChatReasonCode>(delegate(ChatReasonCode reason)
		{
			Utility.Console.LogWarning(reason.ToString());
		}), onServiceFailure);
	}
}
