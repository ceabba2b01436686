/*
 * Serialization formats. XML is 0, so it is the default-initialized value.
 */
namespace Serialization
{
	public enum SerializationType
	{
		XML,
		Binary
	}
}
