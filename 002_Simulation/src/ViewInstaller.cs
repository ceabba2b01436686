using UnityEngine;

internal interface ViewInstaller
{
	void Install(GameObject root);

}
