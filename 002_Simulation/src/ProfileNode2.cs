/*
 * Node grouping an entity's identity, drive data and face-change event components.
 */
using Svelto.ECS;

internal sealed class ProfileNode2 : NodeWithID
{
    public IdentityComponent  identityComponent;
    public DriveData          driveData;
    public FaceChangeEvent    faceChangeEvent;
}
