/// <summary>
/// A minimal serialisation contract. The reader and writer handle only unsigned ints, and an
/// implementer writes itself through Serialise and reads itself back through DeSerialise.
/// </summary>
public interface SimpleMessageReader
{
	uint ReadUInt();
}

public interface SimpleMessageWriter
{
	void WriteUInt(uint value);
}

public interface UniqueSlotSerialiser
{
	void Serialise(SimpleMessageWriter writer);

	void DeSerialise(SimpleMessageReader reader);
}
