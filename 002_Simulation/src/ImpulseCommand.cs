using Svelto.Command;
using UnityEngine;

internal sealed class ImpulseCommand : ICommand
{
    private readonly Rigidbody _body;
    private readonly Vector3 _direction;
    private readonly float _magnitude;
    private readonly Vector3 _position;

    public ImpulseCommand(Rigidbody body, Vector3 direction, float magnitude, Vector3 position)
    {
        _body = body;
        _direction = direction;
        _magnitude = magnitude;
        _position = position;
    }

    public void Execute()
    {
        _body.AddForceAtPosition(_direction.normalized * _magnitude, _position, ForceMode.Impulse);
    }
}
