using UnityEngine;

internal sealed class EnablePhysicsOnCollision : MonoBehaviour
{
    private Rigidbody _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (_rigidbody != null && _rigidbody.isKinematic)
        {
            _rigidbody.isKinematic = false;
        }
    }
}
