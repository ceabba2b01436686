internal interface cyi
{
    float GetLockTime();
    float GetLoseTargetDelay();
    float GetMinAimDot();
    float GetLockHoldDuration();
    bool GetAutoAcquireEnabled();
    bool GetNotifyEveryStage();
}
