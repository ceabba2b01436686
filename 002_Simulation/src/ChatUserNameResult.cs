internal sealed class ChatUserNameResult
{
	public readonly string UserName;

	public readonly PrivateMessageStatus Status;

	public ChatUserNameResult(string userName, PrivateMessageStatus status)
	{
		UserName = userName;
		Status = status;
	}
}
