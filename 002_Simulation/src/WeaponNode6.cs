/*
 * Node deriving from NodeWithID that groups seven public component references and has no logic.
 */
using Svelto.ECS;

internal sealed class WeaponNode6 : NodeWithID
{
	public ChunkState ownerNode;
	
	public ActivationEvent Input;
	
	public ViewState rangeNode;
	
	public ControlState gameObjectNode;
	
	public AnimationComponent extentsNode;

	public ModelView teleportNode;
	
	public StatsState confirmationNode;
}
