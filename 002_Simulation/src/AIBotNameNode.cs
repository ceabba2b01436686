/*
 * Groups a bot's name component and an alignment rectifier listener into one entity node.
 */
using Simulation.SinglePlayer.AlignmentRectifier;
using Svelto.ECS;

internal sealed class AIBotNameNode : NodeWithID
{
	public IAIBotNameComponent botNameComponent;

	public IAlignmentRectifierListener alignmentRectifierListener;
}
