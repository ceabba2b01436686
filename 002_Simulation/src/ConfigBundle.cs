/*
 * Holds three values given at construction: an array of names and two string-keyed dictionaries.
 * GetNames, GetValues and GetExtras return them unchanged. These are the same references that were
 * passed in, so a caller that modifies them changes what the bundle returns.
 */
using System.Collections.Generic;

internal sealed class ConfigBundle
{
	public ConfigBundle(string[] a, Dictionary<string, object> b, Dictionary<string, object> c)
	{
		this.install(a);
		this.installParameters(b);
		this.installAdditionalParameters(c);
	}

	public string[] GetNames()
	{
		return this.validMessages;
	}

	private void install(string[] validMessages)
	{
		this.validMessages = validMessages;
	}

	public Dictionary<string, object> GetValues()
	{
		return this.parameterDict;
	}

	private void installParameters(Dictionary<string, object> parameterName)
	{
		this.parameterDict = parameterName;
	}

	public Dictionary<string, object> GetExtras()
	{
		return this.additionalParameterDictionary;
	}

	private void installAdditionalParameters(Dictionary<string, object> additionalParameterDictionary)
	{
		this.additionalParameterDictionary = additionalParameterDictionary;
	}

	private string[] validMessages;

	private Dictionary<string, object> parameterDict;

	private Dictionary<string, object> additionalParameterDictionary;
}
