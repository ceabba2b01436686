internal interface ProjectileStats
{
    float GetCooldownTime();
    void SetCooldownTime(float value);
    void SetProjectileSpeed(float value);
}
