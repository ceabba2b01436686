using UnityEngine;

internal interface IRigidbodyHolder
{
    Rigidbody rb { get { return rigidbody; } }
    Rigidbody rigidbody { get { return rb; } set { } }
}
