using UnityEngine;

internal sealed class CubeCell
{
    public sealed class EffectState
    {
        public int startEffects;
        public int endEffects;
    }

    public sealed class Status
    {
        public const float DieTimeout = 2f;

        public float dieTime = -1f;

        public bool HasLeftDieTimeoutExpired()
        {
            return dieTime >= 0f && Time.time - dieTime > DieTimeout;
        }
    }

    readonly GameObject _gameObject;
    readonly Block _block;
    readonly Byte3 _position;
    readonly bool _isOrigin;
    readonly EffectState _effectState = new EffectState();
    readonly Status _status = new Status();
    public bool isLocked;

    public CubeCell(GameObject gameObject, Block block, Byte3 position, bool isOrigin)
    {
        _gameObject = gameObject;
        _block = block;
        _position = position;
        _isOrigin = isOrigin;
    }

    public Block GetBlock() { return _block; }

    public GameObject GetGameObject() { return _gameObject; }

    public Byte3 GetPosition() { return _position; }

    public EffectState GetEffectState() { return _effectState; }
    public Status GetStatus() { return _status; }

    public bool IsOrigin() { return _isOrigin; }
    public bool IsLocked() { return isLocked; }
}
