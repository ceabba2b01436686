/// <summary>
/// Node with an ID pairing a bot-name component with an alignment-rectifier listener.
/// </summary>
internal sealed class BotNameNode : Svelto.ECS.NodeWithID
{
	public Simulation.SinglePlayer.AlignmentRectifier.IAIBotNameComponent BotName;
	public IAlignmentRectifierListener Placement;

	public BotNameNode() : base()
	{ }
}
