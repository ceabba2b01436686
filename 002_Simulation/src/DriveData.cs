using UnityEngine;

internal interface DriveData
{
    Rigidbody rb { get; }
}
