/*
 * A serializable inspector group for the rail gun crosshair: the same four state visuals as
 * plasma, plus a moveable part and an offset that defaults to 60.
 */
using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    internal sealed class RailGunCrosshairInfo
    {
        public GameObject CrosshairParent;

        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;

        public GameObject MoveablePart;

        public float OffsetAtMinAccuracy = 60;
    }
}
