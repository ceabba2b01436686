internal enum PrivateMessageStatus
{
	Allowed
}
