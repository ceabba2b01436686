using System;
using UnityEngine;

internal interface dkh
{
	arb CreateInjected(Type type);

	IComponentView BuildComponentView(Type type, GameObject go);

	GameObject CreateInjectedEntry(string s, GameObject go);

	GameObject BuildEntryWithoutRecycle(string s, GameObject go);
}
