using UnityEngine;

interface ControlState
{
    Rigidbody GetRigidbody();
}
