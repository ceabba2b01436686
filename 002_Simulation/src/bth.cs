using UnityEngine;

internal interface bth
{
	GameObject GetInvisibleStateObject();

	GameObject GetVisibleObject();
}
