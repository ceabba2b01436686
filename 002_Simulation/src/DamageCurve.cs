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

    float GetMinFactor() { return GetStartAlpha(); }
    void SetStartingRadiusScale(float value) { SetStartAlpha(value); }
    float GetRadius() { return GetEndAlpha(); }
    void SetDamageRadius(float value) { SetEndAlpha(value); }
    float GetFalloffTime() { return GetFadeInSpeed(); }
    void SetTimeToFullDamage(float value) { SetFadeInSpeed(value); }
    void SetMaxDamageRadius(float value) { SetFadeOutSpeed(value); }
}
