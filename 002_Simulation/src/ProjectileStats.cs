internal interface ProjectileStats
{
    float GetCooldownTime();
    void SetCooldownTime(float value);
}
