using System;

internal interface ChatChannelManager
{
	void JoinChannel(string name, ChatColourKey colourKey, string password, Action<JoinedChatChannel> onJoined);

	ChatChannel GetCurrentChannel();

	ChatChannel FindChannelByName(string name);

	void JoinChannel(string name, string password, Action<JoinedChatChannel> onJoined)
	{
		JoinChannel(name, ChatColourKey.Custom, password, onJoined);
	}
}
