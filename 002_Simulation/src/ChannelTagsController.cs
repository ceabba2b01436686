using System;
using System.Collections;
using Svelto.ServiceLayer;

internal sealed class ChannelTagsController : ClanSearchContext
{
	private readonly ChatChannelRegistry _channelRegistry;

	private ChatChannel[] _channels = new ChatChannel[0];

	public ChannelTagsController(ChatChannelRegistry channelRegistry)
	{
		_channelRegistry = channelRegistry;
	}

	public int GetPriority()
	{
		return _channels.Length;
	}

	public T ConvertKeyToType<T>(int index)
	{
		if (index < 0 || index >= _channels.Length)
		{
			throw new ClanIndexException(index, GetType().Name);
		}
		object value = _channels[index];
		if (typeof(T) == typeof(string))
		{
			value = _channels[index].GetName();
		}
		return value is T ? (T)value : default(T);
	}

	public void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
	{
		_channels = _channelRegistry.GetAllChannels().ToArray();
		if (onSuccess != null)
		{
			onSuccess();
		}
	}

	public IEnumerator LoadHeadersRoutine()
	{
		LoadHeaders(null, null);
		yield break;
	}

	public void Reset()
	{
		_channels = new ChatChannel[0];
	}
}
