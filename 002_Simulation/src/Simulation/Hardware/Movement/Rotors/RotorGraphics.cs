using System;
using UnityEngine;

namespace Simulation.Hardware.Movement.Rotors
{
    [Serializable]
    internal sealed class RotorGraphics
    {
        public float rotateRatePerFrame;
        public float rotateRateFastPerFrame;
        public float tiltAmount;
        public float tiltRate;
        public float effectDistance;
        public Vector3 effectRotation;
        public float aqep = 1f;
        public Quaternion aqeo = Quaternion.identity;
        public Transform aqeq;
        public ParticleSystem[] aqer = new ParticleSystem[0];
        public bool aqes;
    }
}
