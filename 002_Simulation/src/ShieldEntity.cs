using UnityEngine;

internal sealed class ShieldEntity : MonoBehaviour
{
    public float discShieldGroundOffset;

    int _ownerId = -1;
    bool _isActive;
    bool _isLocal;
    bool _justSpawned;

    public void SetOwnership(int ownerId, bool isActive, bool isLocal)
    {
        _ownerId = ownerId;
        _isActive = isActive;
        _isLocal = isLocal;
    }

    public void SetJustSpawned(bool justSpawned)
    {
        _justSpawned = justSpawned;
    }

    public float GetDiscShieldGroundOffset()
    {
        return discShieldGroundOffset;
    }
}
