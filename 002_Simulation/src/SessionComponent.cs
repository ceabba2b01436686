internal interface SessionComponent
{
    float GetLastTime();

    void SetLastTime(float time);
}
