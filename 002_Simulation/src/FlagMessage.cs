/*
 * Wraps one boolean as a message: Serialize writes it as a single byte with BinaryWriter, and
 * Deserialize reads it back with ReadBoolean in the same order.
 */
using System.IO;

internal sealed class FlagMessage : SerializableBase
{
	bool _enabled;

	public FlagMessage(bool enabled)
	{
		SetEnabled(enabled);
	}

	public FlagMessage(byte[] data) : base(data)
	{
	}

	public bool IsEnabled()
	{
		return _enabled;
	}

	void SetEnabled(bool enabled)
	{
		_enabled = enabled;
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(IsEnabled());
				// The bool is written straight to the MemoryStream, so ToArray can be taken before
				// the writer is disposed.
				return stream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (var stream = new MemoryStream(data))
		{
			using (var reader = new BinaryReader(stream))
			{
				SetEnabled(reader.ReadBoolean());
			}
		}
	}
}
