/*
 * Compression choices. None is 2, so a default-initialized value is BZip, not None.
 */
namespace Serialization
{
	public enum CompressionType
	{
		BZip,
		GZip,
		None
	}
}
