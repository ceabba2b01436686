using UnityEngine;

internal sealed class BotHandle
{
    private readonly GameObject _root;

    private readonly Rigidbody _rigidbody;

    public BotHandle(GameObject root, Rigidbody rigidbody)
    {
        _root = root;
        _rigidbody = rigidbody;
    }

    public Rigidbody agnd
    {
        get { return _rigidbody; }
    }

    public Rigidbody Rigidbody
    {
        get { return _rigidbody; }
    }

    public Rigidbody rigidbody
    {
        get { return _rigidbody; }
    }

    public Rigidbody rigidBody
    {
        get { return _rigidbody; }
    }

    public Rigidbody body
    {
        get { return _rigidbody; }
    }

    public Rigidbody Body
    {
        get { return _rigidbody; }
    }

    public GameObject agne
    {
        get { return _root; }
    }

    public GameObject Root
    {
        get { return _root; }
    }

    public GameObject RootObject
    {
        get { return _root; }
    }

    public GameObject View
    {
        get { return _root; }
    }

    public Transform rootBehaviour
    {
        get { return _root.transform; }
    }
}
