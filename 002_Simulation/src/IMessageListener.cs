internal interface IMessageListener
{
	void OnMessageReceived(MessageBase message, object sender);

	void __n195fadd00e5b3c0407ccbbf8(MessageBase message, object sender)
	{
		OnMessageReceived(message, sender);
	}
}
