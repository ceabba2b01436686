using System;

internal sealed class ClanIndexException : Exception
{
	public readonly int Index;

	public readonly string ProviderName;

	public ClanIndexException(int index, string providerName)
		: base(providerName + " " + index)
	{
		Index = index;
		ProviderName = providerName;
	}
}
