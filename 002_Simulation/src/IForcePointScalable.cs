/*
 * Read-only contract exposing a single float, forcePointScale, to its consumers.
 */
using UnityEngine;

interface IForcePointScalable
{
    float forcePointScale { get; }
}
