/*
 * Forwards this collider's collision and trigger callbacks to the owning component's handlers.
 * Each event is passed by reference. This object's physics events then arrive at the owner as if
 * they were its own.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.Tesla
{
    class TeslaRamCollisionObserver : MonoBehaviour
    {
        /// <summary>
        /// This must be assigned in the inspector, because every callback dereferences it.
        /// </summary>
        public TeslaRamMonoBehaviour owner;

        void OnCollisionEnter(Collision col)
        {
            // The ref passes the local parameter, so any change the owner makes to it does not
            // reach Unity.
            owner.OnCollisionEnterEvent(ref col);
        }

        void OnCollisionExit(Collision col)
        {
            owner.OnCollisionExitEvent(ref col);
        }

        void OnTriggerEnter(Collider col)
        {
            owner.OnTriggerEnterEvent(ref col);
        }

        void OnTriggerExit(Collider col)
        {
            owner.OnTriggerExitEvent(ref col);
        }
    }
}
