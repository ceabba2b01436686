internal interface ActorStateComponent
{
    void SetSmartRotationCooldown(float cooldown);

    void SetSmartRotationExtraCooldownTime(float extraCooldownTime);

    void SetSmartRotationMaxStacks(int maxStacks);
}
