/*
 * Service request that gives the machine config stored under an injected id a fresh MachineModel;
 * Inject must run before Execute.
 */
using Svelto.ServiceLayer;

internal sealed class MachineInitRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<uint>, IInjectableRequest
{
  private uint machineId;

  public void Inject(uint i)
  {
    this.machineId = i;
  }

  public void Execute()
  {
    MachineConfig config = GameStaticState.EntityLookup[this.machineId];
    config.Model = new MachineModel();
  }
}
