internal interface ItemDataComponent
{
    void SetShieldLifetime(float lifetime);

    float GetHighlightDuration();
}
