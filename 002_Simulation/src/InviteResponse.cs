internal enum InviteResponse
{
	InviteResponseReceived
}
