using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ChatChannelRegistry : ChatChannelManager, IEnumerable<ChatChannel>
{
	private readonly List<ChatChannel> _channels = new List<ChatChannel>();

	private ChatChannel _currentChannel;

	[Inject]
	internal ServiceDispatcher RequestFactory { private get; set; }

	public void Initialise(Action onReady)
	{
		_currentChannel = GetDefaultChannel();
		if (onReady != null)
		{
			onReady();
		}
	}

	public void RejoinChannels(Action onDone)
	{
		List<ChatChannel> previous = new List<ChatChannel>(_channels);
		_channels.Clear();
		foreach (ChatChannel channel in previous)
		{
			_channels.Add(channel is JoinedChatChannel ? channel : new JoinedChatChannel(channel.GetName(), channel.GetColourKey(), channel.GetPassword()));
		}
		if (_currentChannel != null)
		{
			_currentChannel = FindChannel(_currentChannel.GetName(), _currentChannel.GetColourKey());
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	public void JoinChannel(string name, ChatColourKey colourKey, string password, Action<JoinedChatChannel> onJoined)
	{
		JoinedChatChannel joined = FindChannel(name, colourKey) as JoinedChatChannel;
		if (joined != null)
		{
			OnChannelJoined(joined, onJoined);
			return;
		}
		RequestFactory.Create<te, cev>(new cev(name, colourKey, password)).SetAnswer(new ServiceAnswer(delegate
		{
			ReleaseChannel(FindChannel(name, colourKey));
			JoinedChatChannel channel = new JoinedChatChannel(name, colourKey, password);
			_channels.Add(channel);
			OnChannelJoined(channel, onJoined);
		}, delegate(ServiceBehaviour behaviour)
		{
			Utility.Console.LogError(behaviour.errorBody, false);
		})).Execute();
	}

	private void OnChannelJoined(JoinedChatChannel channel, Action<JoinedChatChannel> onJoined)
	{
		_currentChannel = channel;
		if (onJoined != null)
		{
			onJoined(channel);
		}
	}

	public void ReleaseChannel(ChatChannel channel)
	{
		if (channel == null)
		{
			return;
		}
		_channels.Remove(channel);
		if (_currentChannel == channel)
		{
			_currentChannel = GetDefaultChannel();
		}
	}

	public List<ChatChannel> GetAllChannels()
	{
		return _channels;
	}

	public bool Contains(ChatChannel channel)
	{
		return _channels.Contains(channel);
	}

	public int GetChannelCount()
	{
		return _channels.Count;
	}

	public ChatChannel FindChannel(string name, ChatColourKey colourKey)
	{
		foreach (ChatChannel channel in _channels)
		{
			if (channel.GetColourKey() == colourKey && string.Equals(channel.GetName(), name, StringComparison.OrdinalIgnoreCase))
			{
				return channel;
			}
		}
		return null;
	}

	public ChatChannel FindChannelByName(string name)
	{
		foreach (ChatChannel channel in _channels)
		{
			if (string.Equals(channel.GetName(), name, StringComparison.OrdinalIgnoreCase))
			{
				return channel;
			}
		}
		return null;
	}

	public bool HasPrivateChannel(string name)
	{
		return FindChannel(name, ChatColourKey.Private) != null;
	}

	public void AddPrivateChannel(string name)
	{
		_channels.Add(new ChatChannel(name, ChatColourKey.Private, null));
	}

	public ChatChannel GetCurrentChannel()
	{
		return _currentChannel;
	}

	public ChatChannel GetPrimaryChannel()
	{
		return FindFirst(ChatColourKey.Platoon);
	}

	public ChatChannel GetSecondaryChannel()
	{
		return FindFirst(ChatColourKey.Clan);
	}

	public ChatChannel GetDefaultChannel()
	{
		ChatChannel channel = FindFirst(ChatColourKey.Public);
		if (channel == null && _channels.Count > 0)
		{
			channel = _channels[0];
		}
		return channel;
	}

	public ChatChannel GetNextChannel(ChatChannel current, bool skipCurrent, bool forward)
	{
		if (_channels.Count == 0)
		{
			return null;
		}
		int index = _channels.IndexOf(current);
		if (index < 0)
		{
			return GetDefaultChannel();
		}
		if (!skipCurrent)
		{
			return current;
		}
		int step = forward ? 1 : -1;
		return _channels[(index + step + _channels.Count) % _channels.Count];
	}

	public IEnumerator<ChatChannel> GetEnumerator()
	{
		return _channels.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	private ChatChannel FindFirst(ChatColourKey colourKey)
	{
		foreach (ChatChannel channel in _channels)
		{
			if (channel.GetColourKey() == colourKey)
			{
				return channel;
			}
		}
		return null;
	}
}
