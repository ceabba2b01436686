/// <summary>
/// Immutable pair of a string key and a string value.
/// </summary>
internal struct NamePair
{
	public readonly string Key;
	public readonly string Value;

	public NamePair(string key, string value)
	{
		this.Key = key;
		this.Value = value;
	}
}
