using Svelto.ECS;

internal sealed class WeaponNode6 : NodeWithID
{
	public ChunkState chunkState;
	
	public ActivationEvent activationEvent;
	
	public ViewState viewState;
	
	public ControlState controlState;
	
	public AnimationComponent animationComponent;

	public ModelView modelView;
	
	public StatsState statsState;

	public ActivationEvent Input { get { return activationEvent; } }
	public AnimationComponent extentsNode { get { return animationComponent; } }
	public ChunkState ownerNode { get { return chunkState; } }
	public ControlState gameObjectNode { get { return controlState; } }
	public ModelView teleportNode { get { return modelView; } }
	public StatsState confirmationNode { get { return statsState; } }
	public ViewState rangeNode { get { return viewState; } }
}
