using UnityEngine;

internal interface ccm
{
	Material GetRemoteInvisibilityMaterial();

	Material __n5776ba23ed6eb39c2a8869b0();
}
