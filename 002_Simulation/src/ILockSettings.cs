internal interface ILockSettings
{
    bool GetLooseLock();
    bool GetNotifyTargetAboutLock();
    float GetLockConeDot();
    float GetLockConeDotLowerLimit();
    float GetLockRange();
    void SetLockRange(float value);
    float GetLockTime();
    void SetLockTime(float value);
    void SetLockConeDot(float value);
}
