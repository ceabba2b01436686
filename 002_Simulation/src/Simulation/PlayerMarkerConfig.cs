/*
 * Serializable marker tuning: a near and far distance, each paired with its own alpha and scale
 * value, with inspector defaults.
 */
using UnityEngine;
using System;

namespace Simulation
{
    /*
     * Configures player marker behaviour.
    */

    [Serializable]
    sealed class PlayerMarkerConfig
    {
        public float maxDistance = 286.0f;

        public float minDistance = 20.0f;

        public float maxDistanceAlpha = .2f;

        public float minDistanceAlpha = .9f;

        public float maxDistanceScale = .5f;

        public float minDistanceScale = 1f;
    }
}
