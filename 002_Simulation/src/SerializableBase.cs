internal class SerializableBase
{
	public SerializableBase()
	{
	}

	public SerializableBase(byte[] data)
	{
		Deserialize(data);
	}

	public virtual byte[] Serialize()
	{
		return new byte[0];
	}

	public virtual void Deserialize(byte[] data)
	{
	}
}
