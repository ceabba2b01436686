/*
 * Scrolls a renderer material's named texture by adding scrollSpeed times frame time to a UV
 * offset every frame.
 */
using UnityEngine;

internal sealed class UVScrollMaterialOverTime : MonoBehaviour
{
	Vector2 _uvOffset = Vector2.zero;
	public int materialIndex = 0;
	public Vector2 scrollSpeed = Vector2.zero;
	public string textureName = "_BurnTex";

	void Update()
	{
		// The offset grows even while the renderer is disabled; speed (0.5, 0) adds 0.5 in U per
		// second.
		_uvOffset += ( scrollSpeed * Time.deltaTime );

		if( GetComponent<Renderer>().enabled && GetComponent<Renderer>().materials[materialIndex] != null )
		{
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset( textureName, _uvOffset );
		}
	}
}
