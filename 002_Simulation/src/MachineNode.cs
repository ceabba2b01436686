/// <summary>
/// Entity node grouping a machine's movement, input, audio, drive and stun components.
/// </summary>
internal sealed class MachineNode : Svelto.ECS.NodeWithID
{
    public MovementData Body;
    public InputComponent4 Transform;
    public AudioComponent3 Movement;
    public DriveData Drive;
    public Simulation.IMachineStunComponent Stun;
}
