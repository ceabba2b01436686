using System;
using UnityEngine;

internal interface dkh
{
	arb __n10a377eee08851c9e5f0449e(Type type);

	IComponentView BuildComponentView(Type type, GameObject go);

	GameObject CreateInjectedEntry(string s, GameObject go);

	GameObject __n59d481352348081f325725a3(string s, GameObject go);
}
