using UnityEngine;

internal interface ccm
{
	Material __n507088fd4ae3f2950fc7856d();

	Material __n5776ba23ed6eb39c2a8869b0();
}
