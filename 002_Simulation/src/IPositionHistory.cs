/*
 * Read-write Vector3 holding a previous position.
 */
using UnityEngine;

internal interface IPositionHistory
{
    Vector3 previousPos { get; set; }
}
