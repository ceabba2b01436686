/*
 * Read-write float for the maximum turn rate while moving.
 */
using UnityEngine;

interface ISteeringLimits
{
    float maxTurnRateMoving { get; set; }
}
