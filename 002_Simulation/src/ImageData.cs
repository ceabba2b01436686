/*
 * Protobuf-serializable pair of image bytes and their format, stored as members 1 and 2. The
 * constructor defaults the format to Jpg.
 */
using System;
using ProtoBuf;

[ProtoContract]
internal sealed class ImageData
{
	private byte[] bytes;

	private ImageFormat format;

	[Obsolete("Used only by Protobuf")]
	public ImageData()
	{
	}

	public ImageData(byte[] bytes, ImageFormat format = ImageFormat.Jpg)
	{
		Bytes = bytes;
		Format = format;
	}

	[ProtoMember(1)]
	public byte[] Bytes
	{
		get
		{
			return bytes;
		}
		set
		{
			bytes = value;
		}
	}

	[ProtoMember(2)]
	public ImageFormat Format
	{
		get
		{
			return format;
		}
		set
		{
			format = value;
		}
	}
}
