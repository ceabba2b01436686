using System;
using System.IO;

internal sealed class ILInterpreter
{
	private readonly PropertyKeys m_propertyKeys;

	public ILInterpreter(PropertyKeys propertyKeys)
	{
		m_propertyKeys = propertyKeys;
	}

	public object hgt(Stream stream, string entryName, object[] parameters)
	{
		if (stream == null)
		{
			return null;
		}
		throw new NotSupportedException(entryName);
	}
}
