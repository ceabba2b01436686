internal interface CountdownTimer
{
    float GetTime();
    void SetTime(float timeToUpdate);

    float __n59b9ca2d6baf1c991c095c6c() { return GetTime(); }
    void __na09a5bae150cdd666ac9e2d7(float timeToUpdate) { SetTime(timeToUpdate); }
}
