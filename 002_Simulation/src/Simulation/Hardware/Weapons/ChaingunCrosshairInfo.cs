using System;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    [Serializable]
    internal sealed class ChaingunCrosshairInfo
    {
        public GameObject Default;
        public GameObject Damage;
        public GameObject ShieldHit;
        public GameObject NoFire;

        public Transform rotatingPart;
        public float rotationSpeed;
        public UISprite baseSprite;
        public UISprite blurredSprite;
        public float blurMaxThreshold;
    }
}
