public enum lk
{
	Invited,
	Accepted
}
