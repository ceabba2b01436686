/*
 * A serializable bundle of crosshair GameObjects, one per display state plus the lock markers,
 * filled in the inspector. It has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [System.Serializable]
    sealed class RocketLauncherCrosshairInfo
    {
        public GameObject CrosshairParent;
        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;
        /// <summary>
        /// The list can hold any number of lock markers.
        /// </summary>
        public List<GameObject> Locks;
        public GameObject TargetIndicator;
        public GameObject AcquiringTargetIndicator;
    }
}
