using UnityEngine;

internal interface ViewInstaller
{
	void Install(GameObject root);

	void Setup(GameObject root)
	{
		Install(root);
	}
}
