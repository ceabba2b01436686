internal interface AnimationData
{
    bool __n27433e860171f6ef180783a5();
    void SetHasHit(bool value);
}
