internal interface IMessageListener
{
	void OnMessageReceived(MessageBase message, object sender);

}
