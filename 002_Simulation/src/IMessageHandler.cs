internal interface IMessageHandler
{
	void HandleMessage(object message);
}
