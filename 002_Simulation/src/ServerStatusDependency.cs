internal sealed class ServerStatusDependency
{
	public readonly string UserName;

	public ServerStatusDependency(string userName)
	{
		UserName = userName;
	}
}
