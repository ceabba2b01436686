/*
 * Holds inspector-serialized references to a standard crosshair's parent, state objects and moving
 * part, without a range indicator.
 */
using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    sealed class NormalCrosshairInfo
    {
        public GameObject CrosshairParent;
        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;
        public GameObject MoveablePart;
    }
}
