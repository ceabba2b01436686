internal interface DamageCurve
{
    float GetStartAlpha();
    void SetStartAlpha(float value);
    float GetEndAlpha();
    void SetEndAlpha(float value);
    float GetFadeInSpeed();
    void SetFadeInSpeed(float value);
    float GetFadeOutSpeed();
    void SetFadeOutSpeed(float value);
    float GetRadius();
    void SetDamageRadius(float value);
    void SetMaxDamageRadius(float value);
    float GetMinFactor();
    void SetStartingRadiusScale(float value);
    float GetFalloffTime();
    void SetTimeToFullDamage(float value);
}
