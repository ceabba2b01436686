/*
 * Read-only access to a spinning pivot Transform and a FasterList of wheel collider data.
 */
using UnityEngine;
using Svelto.DataStructures;
using Simulation;

interface AudioComponent {
    Transform spinningPivot { get; }
}
interface IWheelColliderProvider
{
    FasterList<WheelColliderData> wheelColliders { get; }        
}
