/*
 * Entity node with an id that exposes one ItemTimer in its vehicle field.
 */
using SocialServiceLayer.Photon;
using Svelto.ECS;
using Utility;

internal sealed class PlatoonNode : global::Svelto.ECS.NodeWithID
{
	public global::ItemTimer vehicle;

	public PlatoonNode()
	{
	}
}
