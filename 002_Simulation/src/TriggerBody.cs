using Svelto.ECS.Legacy;
using UnityEngine;

internal sealed class TriggerBody : MonoBehaviour
{
    Dispatcher<TriggerBody, Collision> _collisionEnter;
    Dispatcher<TriggerBody, Collision> _collisionExit;
    Dispatcher<TriggerBody, Collider> _triggerEnter;
    Dispatcher<TriggerBody, Collider> _triggerExit;

    void Awake()
    {
        _collisionEnter = new Dispatcher<TriggerBody, Collision>(this);
        _collisionExit = new Dispatcher<TriggerBody, Collision>(this);
        _triggerEnter = new Dispatcher<TriggerBody, Collider>(this);
        _triggerExit = new Dispatcher<TriggerBody, Collider>(this);
    }

    public Dispatcher<TriggerBody, Collision> GetCollisionEnter()
    {
        return _collisionEnter;
    }

    public Dispatcher<TriggerBody, Collision> GetCollisionExit()
    {
        return _collisionExit;
    }

    public Dispatcher<TriggerBody, Collider> GetTriggerEnter()
    {
        return _triggerEnter;
    }

    public Dispatcher<TriggerBody, Collider> GetTriggerExit()
    {
        return _triggerExit;
    }

    void OnCollisionEnter(Collision collision)
    {
        _collisionEnter.Dispatch(ref collision);
    }

    void OnCollisionExit(Collision collision)
    {
        _collisionExit.Dispatch(ref collision);
    }

    void OnTriggerEnter(Collider other)
    {
        _triggerEnter.Dispatch(ref other);
    }

    void OnTriggerExit(Collider other)
    {
        _triggerExit.Dispatch(ref other);
    }
}
