internal sealed class ReceivedNetworkData
{
	readonly byte[] header;
	readonly byte[] payload;
	readonly string sender;
	readonly int channel;

	public ReceivedNetworkData(byte[] header, byte[] payload, string sender, int channel)
	{
		this.header = header;
		this.payload = payload;
		this.sender = sender;
		this.channel = channel;
	}

	public byte[] hpw()
	{
		return header;
	}

	public byte[] hqa()
	{
		return payload;
	}

	public string hqc()
	{
		return sender;
	}

	public long hqe()
	{
		return channel;
	}
}
