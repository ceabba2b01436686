using System;
using UnityEngine;

namespace Simulation.Hardware.Movement.Rotors
{
    internal sealed class RotorBladeComponentImplementor : MonoBehaviour
    {
        [Serializable]
        public sealed class RotorData
        {
            public CubeFace facingDirection = CubeFace.Up;
            public bool reverseRotation;
        }

        public RotorData rotorData = new RotorData();

        public Transform T
        {
            get { return transform; }
        }
    }
}
