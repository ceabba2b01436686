internal interface AnimationData
{
    bool GetHasHit();
    void SetHasHit(bool value);
}
