internal sealed class NoPayloadData : SerializableBase
{
	public NoPayloadData()
	{
	}

	public NoPayloadData(byte[] data) : base(data)
	{
	}
}
