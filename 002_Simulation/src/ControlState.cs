using UnityEngine;

interface ControlState
{
    Rigidbody GetRigidbody();

    Rigidbody __nf33d8e443550d4101751fe7d();
}
