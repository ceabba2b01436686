/*
 * Serializable tuning data for ski movement: drag settings for the stopped, intended and full
 * speed states, friction per unit of mass, and two speed targets.
 */
using System;

namespace Simulation
{
    [Serializable]
    sealed class SkiForces
    {
        public Speed stopped;
        public Speed intended;
        public Speed full;

        public float forwardFrictionPerMass = .1f;
        public float sidewaysFrictionPerMass = 1.0f;
        public float intendedSpeed = 8.0f;
        public float fullSpeed = 10.0f;
    }
}
