using UnityEngine;

internal interface bth
{
	GameObject __ne3539b8cfa0bae1c6023c256();

	GameObject GetVisibleObject();
}
