using UnityEngine;

internal interface ccm
{
	Material GetRemoteInvisibilityMaterial();

	Material GetOwnInvisibilityMaterial();
}
