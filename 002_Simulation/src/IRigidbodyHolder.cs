using UnityEngine;

internal interface IRigidbodyHolder
{
    Rigidbody rb { get; }
}
