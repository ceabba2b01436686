/*
 * Read-only float turn acceleration value.
 */
using UnityEngine;

internal interface ITurnTuning
{
    float turnAcceleration { get; }
}
