/*
 * An asset holding a serialized list of local-only cube script names.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class LocalOnlyScriptTypes : ScriptableObject
{
	public List<string> localOnlyCubeScripts = new List<string>();
}
