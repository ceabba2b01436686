internal sealed class yx
{
	public readonly string lah;
	public readonly string lai;

	public yx(string username, string credential)
	{
		lah = username;
		lai = credential;
	}
}
