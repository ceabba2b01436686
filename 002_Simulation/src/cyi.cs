internal interface cyi
{
    float GetLockTime();
    float GetLoseTargetDelay();
    float __n1863c1e00698e821d1460af5();
    float __n374c8e579f3ff4a5b6d0095d();
    bool GetAutoAcquireEnabled();
    bool GetNotifyEveryStage();
}
