/*
 * Sets the main camera's cull distances for the water and projectile layers to its far clip plane,
 * and can later put the earlier values back. Apply records the original two distances only on its
 * first call, so repeated Apply calls keep the first-seen values. Restore does nothing until Apply
 * has run.
 */
using System.Collections.Generic;

using UnityEngine;

internal sealed class CullDistanceOverride
{
	public void Apply()
	{
		Camera main = Camera.main;
		float[] layerCullDistances = main.layerCullDistances;
		if (!this.disabledCullingShader)
		{
			this.layerCullDistanceOrigins[LayerMasks.WaterLayerIndex] = layerCullDistances[LayerMasks.WaterLayerIndex];
			this.layerCullDistanceOrigins[LayerMasks.ProjectileLayerIndex] = layerCullDistances[LayerMasks.ProjectileLayerIndex];
			this.disabledCullingShader = true;
		}
		float farClipPlane = main.farClipPlane;
		layerCullDistances[LayerMasks.WaterLayerIndex] = farClipPlane;
		layerCullDistances[LayerMasks.ProjectileLayerIndex] = farClipPlane;
		// The edited array is written back to the camera as a whole.
		main.layerCullDistances = layerCullDistances;
	}

	public void Restore()
	{
		if (!this.disabledCullingShader)
		{
			return;
		}
		Camera main = Camera.main;
		float[] layerCullDistances = main.layerCullDistances;
		layerCullDistances[LayerMasks.WaterLayerIndex] = this.layerCullDistanceOrigins[LayerMasks.WaterLayerIndex];
		layerCullDistances[LayerMasks.ProjectileLayerIndex] = this.layerCullDistanceOrigins[LayerMasks.ProjectileLayerIndex];
		main.layerCullDistances = layerCullDistances;
	}

	/// <summary>
	/// Set on the first Apply and never cleared, so Restore always writes the distances recorded at
	/// that first call.
	/// </summary>
	private bool disabledCullingShader;

	private Dictionary<int, float> layerCullDistanceOrigins = new Dictionary<int, float>();
}
