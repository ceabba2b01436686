/*
 * On Start, passes the prefab and audio effect name set in the inspector to the injected
 * SpawnEffectHandler, so injection must happen before Start.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
    class SpawnEffectData : MonoBehaviour
    {
        // Inspector data
        public GameObject spawnEffectPrefab;
        public string spawnAudioEffect;

        [Inject]
        internal SpawnEffectHandler spawnEffect { private get; set; }

        private void Start()
        {
            spawnEffect.Setup(spawnEffectPrefab, spawnAudioEffect);    
        }
    }
}
