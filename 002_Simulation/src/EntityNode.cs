/*
 * Bundles five components of one entity under a single node identity.
 */
using Svelto.ECS;

internal sealed class EntityNode : NodeWithID
{
	public ChunkState StateComponent;

	public ActivationEvent InputComponent;

	public AttachmentData PhysicsComponent;

	public ccm RenderComponent;

	public bth NetworkComponent;
}
