internal sealed class MessageBusFactory
{
	public IMessageRegistry Build()
	{
		return CacheHub.Instance().GetConcreteCache();
	}
}
