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

    public Rigidbody Rigidbody
    {
        get { return _rigidbody; }
    }

    public GameObject Root
    {
        get { return _root; }
    }

    public Transform rootBehaviour
    {
        get { return _root.transform; }
    }
}
