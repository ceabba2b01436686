/*
 * Holds inspector-serialized references to the nano beam crosshair's parent, state objects and
 * moving part, plus a range indicator that the normal crosshair lacks.
 */
using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    sealed class NanoBeamCrosshairInfo
    {
        public GameObject CrosshairParent;
        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;
        public GameObject MoveablePart;
        public GameObject RangeIndicator;
    }
}
