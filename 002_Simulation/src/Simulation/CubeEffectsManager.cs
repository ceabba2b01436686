using UnityEngine;

namespace Simulation
{
	internal sealed class CubeEffectsManager
	{
		public string audioCubeDestroyed { get; private set; }
		public string audioCubeHealed { get; private set; }
		public GameObject respawnEffectPrefab { get; private set; }

		public void RegisterEffects(string destroyedAudio, string healedAudio, GameObject respawnPrefab)
		{
			audioCubeDestroyed = destroyedAudio;
			audioCubeHealed = healedAudio;
			respawnEffectPrefab = respawnPrefab;
		}
	}
}
