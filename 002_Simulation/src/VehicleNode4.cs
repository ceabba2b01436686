/// <summary>
/// ECS node pairing a chassis component with a chunk state.
/// </summary>
internal sealed class VehicleNode4 : Svelto.ECS.NodeWithID {
    public ChassisComponent chassis;

    public ChunkState stats;
}
