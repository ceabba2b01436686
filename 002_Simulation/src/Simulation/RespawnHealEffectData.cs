/*
 * Holds two respawn heal effect prefabs, one for enemies, and an end-animation duration, then
 * registers itself with the injected manager in Start.
 */
using UnityEngine;

namespace Simulation
{
    internal class RespawnHealEffectData : MonoBehaviour
    {
        public GameObject respawnHealEffectPrefab;
        public GameObject respawnHealEffectEnemyPrefab;
        public float endAnimationDuration = 1.5f;

        // Inject Properties
        private RespawnHealEffectsManager _respawnHealEffects;
        [Svelto.IoC.Inject]
        internal RespawnHealEffectsManager respawnHealEffects { private get { return this._respawnHealEffects; } set { _respawnHealEffects = value; } }

        private void Start()
        {
            // Injection must have set the manager before Start runs.
            respawnHealEffects.RegisterRespawnHealEffectsData(this);
        }
    }
}
