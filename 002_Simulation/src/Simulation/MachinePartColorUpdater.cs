using UnityEngine;

namespace Simulation
{
	internal sealed class MachinePartColorUpdater : MonoBehaviour
	{
		private CubeColor _color;
		private Renderer[] _renderers;

		public void Initialize(CubeColor color)
		{
			_color = color;
			_renderers = GetComponentsInChildren<Renderer>();
			SetHealth(1f);
		}

		public void SetHealth(float healthRatio)
		{
			if (_color == null || _renderers == null)
			{
				return;
			}

			Color baseColor = (Color)_color.GetPrimaryColor();
			Color tinted = Color.Lerp(Color.black, baseColor, Mathf.Clamp01(healthRatio));
			tinted.a = baseColor.a;

			for (int i = 0; i < _renderers.Length; i++)
			{
				Material[] materials = _renderers[i].materials;
				for (int j = 0; j < materials.Length; j++)
				{
					materials[j].color = tinted;
				}
			}
		}
	}
}
