/*
 * Stores one colour for the scene's fog and has no behaviour of its own.
 */
using UnityEngine;

internal sealed class SceneFog : MonoBehaviour
{
	public Color globalFogColor;	
}
