internal interface CountdownTimer
{
    float GetTime();
    void SetTime(float timeToUpdate);
}
