using ExitGames.Client.Photon;

internal sealed class cik
{
	private readonly Hashtable _data;

	private cik(Hashtable data)
	{
		_data = data;
	}

	public static cik abyo(Hashtable data)
	{
		return new cik(data);
	}
}
