using Simulation;
using Svelto.ECS;

internal sealed class EmpLocatorNode : NodeWithID
{
    public IEmpLocatorEffectsComponent ajdy;
    public IEmpLocatorTransformComponent ajdz;
    public IEmpLocatorOwnerComponent ajea;
    public IEmpStunDurationComponent ajeb;
    public IEmpStunActivationComponent ajec;
}
