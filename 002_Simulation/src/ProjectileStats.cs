internal interface ProjectileStats
{

    float GetCooldownTime() { return GetValue(); }
    float GetValue() { return GetCooldownTime(); }
    void SetCooldownTime(float value) { SetValue(value); }
    void SetValue(float value) { SetCooldownTime(value); }
}
