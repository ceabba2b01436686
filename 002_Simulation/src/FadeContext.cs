internal sealed class FadeContext
{
    public int EntityId { get; private set; }
    public float Value { get; private set; }

    public void Set(int entityId, float value)
    {
        EntityId = entityId;
        Value = value;
    }
}
