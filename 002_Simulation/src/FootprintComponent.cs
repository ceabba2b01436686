internal interface FootprintComponent
{
    float GetNextShotTime();
    void SetNextShotTime(float value);
}
