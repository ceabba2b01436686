/*
 * Hands its overclock effect prefab and audio event name to the injected
 * OverclockerGraphicsEffects in Start, and skips this when nothing was injected.
 */
using UnityEngine;
using Svelto.IoC;

namespace Simulation
{
    class OverclockLevelUpEffectData : MonoBehaviour
    {
        public GameObject overclockEffectPrefab;
        public string audioEffectName;
        [Inject]
        internal OverclockerGraphicsEffects overclockerGraphicsEffects { private get; set; }

        void Start()
        {
            if (overclockerGraphicsEffects != null)
            {
                overclockerGraphicsEffects.AddEffectData(this);
            }
        }
    }
}
