using Svelto.ECS;

internal sealed class MechEntityNode : NodeWithID
{
	public MechEntityNode()
	{
	}

	public FadeEvent fadeEvent;

	public MechViewComponent view;

	public FadeEvent fadeEvents { get { return fadeEvent; } }

	public FadeEvent SoundEvents { get { return fadeEvent; } }

	public MechViewComponent Owner { get { return view; } }
}
