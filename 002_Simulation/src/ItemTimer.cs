internal interface ItemTimer
{
    float targetSpeed { get; set; }

    float GetValue();
    float GetPower();
    float GetPercent();
    float GetProgress();
    float GetThreshold();
    void MarkDepleted();
    void Reset();
    float GetHeat();
    void SetHeat(float heat);
    float GetNormalisedHeat();
    void SetNormalisedHeat(float heat);
    bool IsRegenEnabled();
    void SetRegenEnabled(bool enabled);
}
