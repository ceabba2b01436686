internal sealed class AimStats : UnityEngine.MonoBehaviour
{
    float _baseInaccuracy;
    float _baseAirInaccuracy;
    float _movementInaccuracy;
    float _movementMaxThresholdSpeed;
    float _gunRotationThresholdSlow;
    float _movementInaccuracyDecayTime;
    float _slowRotationInaccuracyDecayTime;
    float _quickRotationInaccuracyDecayTime;
    float _movementInaccuracyRecoveryTime;
    float _repeatFireInaccuracyTotalDegrees;
    float _repeatFireInaccuracyDecayTime;
    float _repeatFireInaccuracyRecoveryTime;
    float _fireInstantAccuracyDecayDegrees;
    float _accuracyNonRecoverTime;
    float _accuracyDecayTime;
    float _movementMinThresholdSpeed;

    public void SetBaseInaccuracy(float value)
    {
        _baseInaccuracy = value;
    }

    public float GetBaseInaccuracy()
    {
        return _baseInaccuracy;
    }

    public void SetBaseAirInaccuracy(float value)
    {
        _baseAirInaccuracy = value;
    }

    public float GetBaseAirInaccuracy()
    {
        return _baseAirInaccuracy;
    }

    public void SetMovementInaccuracy(float value)
    {
        _movementInaccuracy = value;
    }

    public float GetMovementInaccuracy()
    {
        return _movementInaccuracy;
    }

    public void SetMovementMaxThresholdSpeed(float value)
    {
        _movementMaxThresholdSpeed = value;
    }

    public float GetMovementMaxThresholdSpeed()
    {
        return _movementMaxThresholdSpeed;
    }

    public void SetGunRotationThresholdSlow(float value)
    {
        _gunRotationThresholdSlow = value;
    }

    public float GetGunRotationThresholdSlow()
    {
        return _gunRotationThresholdSlow;
    }

    public void SetMovementInaccuracyDecayTime(float value)
    {
        _movementInaccuracyDecayTime = value;
    }

    public float GetMovementInaccuracyDecayTime()
    {
        return _movementInaccuracyDecayTime;
    }

    public void SetSlowRotationInaccuracyDecayTime(float value)
    {
        _slowRotationInaccuracyDecayTime = value;
    }

    public float GetSlowRotationInaccuracyDecayTime()
    {
        return _slowRotationInaccuracyDecayTime;
    }

    public void SetQuickRotationInaccuracyDecayTime(float value)
    {
        _quickRotationInaccuracyDecayTime = value;
    }

    public float GetQuickRotationInaccuracyDecayTime()
    {
        return _quickRotationInaccuracyDecayTime;
    }

    public void SetMovementInaccuracyRecoveryTime(float value)
    {
        _movementInaccuracyRecoveryTime = value;
    }

    public float GetMovementInaccuracyRecoveryTime()
    {
        return _movementInaccuracyRecoveryTime;
    }

    public void SetRepeatFireInaccuracyTotalDegrees(float value)
    {
        _repeatFireInaccuracyTotalDegrees = value;
    }

    public float GetRepeatFireInaccuracyTotalDegrees()
    {
        return _repeatFireInaccuracyTotalDegrees;
    }

    public void SetRepeatFireInaccuracyDecayTime(float value)
    {
        _repeatFireInaccuracyDecayTime = value;
    }

    public float GetRepeatFireInaccuracyDecayTime()
    {
        return _repeatFireInaccuracyDecayTime;
    }

    public void SetRepeatFireInaccuracyRecoveryTime(float value)
    {
        _repeatFireInaccuracyRecoveryTime = value;
    }

    public float GetRepeatFireInaccuracyRecoveryTime()
    {
        return _repeatFireInaccuracyRecoveryTime;
    }

    public void SetFireInstantAccuracyDecayDegrees(float value)
    {
        _fireInstantAccuracyDecayDegrees = value;
    }

    public float GetFireInstantAccuracyDecayDegrees()
    {
        return _fireInstantAccuracyDecayDegrees;
    }

    public void SetAccuracyNonRecoverTime(float value)
    {
        _accuracyNonRecoverTime = value;
    }

    public float GetAccuracyNonRecoverTime()
    {
        return _accuracyNonRecoverTime;
    }

    public void SetAccuracyDecayTime(float value)
    {
        _accuracyDecayTime = value;
    }

    public float GetAccuracyDecayTime()
    {
        return _accuracyDecayTime;
    }

    public float GetMovementMinThresholdSpeed()
    {
        return _movementMinThresholdSpeed;
    }
}
