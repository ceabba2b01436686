using Simulation;
using Svelto.ECS;

internal sealed class EmpStunNode : NodeWithID
{
    public IEmpStunActivationComponent vbs;
    public IEmpLocatorOwnerComponent vbt;
    public IEmpLocatorRangeComponent vbu;
    public IEmpLocatorTransformComponent vbv;
    public IEmpStunDurationComponent vbw;
}
