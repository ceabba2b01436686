/*
 * A serializable inspector group holding a plasma crosshair's parent object and four visuals, one
 * for each state.
 */
using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    internal sealed class PlasmaCrosshairInfo
    {
        public GameObject CrosshairParent;

        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;

    }
}
