using UnityEngine;

internal interface bth
{
	GameObject __ne3539b8cfa0bae1c6023c256();

	GameObject __na0d42a2d5b6b730c5d4d5bdf();
}
