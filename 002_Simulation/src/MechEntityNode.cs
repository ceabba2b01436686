/*
 * Entity node pairing a mech's fade event with its view component.
 */
using Svelto.ECS;

internal sealed class MechEntityNode : NodeWithID
{
	public MechEntityNode()
	{
	}

	public FadeEvent fadeEvent;

	public MechViewComponent view;
}
