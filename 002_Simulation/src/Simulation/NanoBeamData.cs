/*
 * Start hands the cube destroyed and healed sound names and the respawn effect prefab to the
 * injected CubeEffectsManager, so injection must have set the manager before Start runs.
 */
#region using directives

using UnityEngine;


#endregion

namespace Simulation {

	class NanoBeamData : MonoBehaviour {

		public GameObject RespawnEffectPrefab;

		CubeEffectsManager _manager;

		[Svelto.IoC.Inject]
		internal CubeEffectsManager manager { private get { return this._manager; } set { this._manager = value; } }

		public string AudioCubeDestroyed = ObfuscatedStrings.GetString(1517140621);
		public string AudioCubeHealed    = ObfuscatedStrings.GetString(1517140590);

		void Start() {
			manager.RegisterEffects(AudioCubeDestroyed, AudioCubeHealed, RespawnEffectPrefab);
		}
	}
}
