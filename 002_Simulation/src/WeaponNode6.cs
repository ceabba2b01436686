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
}
