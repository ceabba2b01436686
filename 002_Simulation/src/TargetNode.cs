internal sealed class TargetNode : Svelto.ECS.NodeWithID {
    public AttachmentData Identity;
    public OwnerRef Motion;
    public ActorInput Health;
    public ViewState Ownership;

    // Initializes a new instance of the TargetNode class.
    public TargetNode() {
    }
}
