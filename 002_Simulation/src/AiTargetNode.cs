/// <summary>
/// Svelto ECS node that pairs a StatsState field with an AttachmentData field.
/// </summary>
internal sealed class AiTargetNode : Svelto.ECS.NodeWithID
{
    public StatsState TargetTracker;
    public AttachmentData TargetLocator;

    public AiTargetNode()
    {
    }
}
