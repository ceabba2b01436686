/*
 * Holds what the AI knows about a chosen target: its rigidbody, a healthPerc value and a
 * horizontal radius, as plain get/set properties with no checks on the values.
 */
using UnityEngine;

namespace Simulation.SinglePlayer
{
    public class AITargetInfo
    {
        Rigidbody _rigidBody;
        float     _healthPerc;
        float     _horizontalRadius;

        public AITargetInfo()
        {
        }

        public Rigidbody rigidBody
        {
            get { return _rigidBody; }
            set { _rigidBody = value; }
        }

        public float healthPerc
        {
            get { return _healthPerc; }
            set { _healthPerc = value; }
        }

        public float horizontalRadius
        {
            get { return _horizontalRadius; }
            set { _horizontalRadius = value; }
        }
    }
}
