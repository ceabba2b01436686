/*
 * Serializable holder for the single drag value of each SkiForces speed state.
 */
using System;

namespace Simulation
{
    [Serializable]
    sealed class Speed
    {
        public float drag;
    }
}
