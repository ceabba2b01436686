using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    internal sealed class AeroflakCrosshairInfo
    {
        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;
        public GameObject MoveablePart;
        public float OffsetAtMinAccuracy;

        public GameObject Stacks;
        public float stacksDuration;
    }
}
