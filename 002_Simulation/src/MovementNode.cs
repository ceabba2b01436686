using Simulation;
using Svelto.ECS;

internal sealed class MovementNode : NodeWithID
{
    public IEmpStunActivationComponent uzx;
    public IEmpLocatorCoutdownComponent uzy;
    public IEmpLocatorObjectComponent uzz;
}
