/*
 * Pairs a locator id with a machine id to record which machine and locator a stun effect belongs
 * to.
 */
namespace Simulation
{
public struct StunnedMachineEffectData
{
    public int locatorId;
    public int machineId;
    
    public StunnedMachineEffectData(int a, int b)
    {
        this = default(StunnedMachineEffectData);
        this.locatorId = a;
        this.machineId = b;
    }
    
    public void SetValues(int a, int b)
    {
        this.locatorId = a;
        this.machineId = b;
    }
    
}
}
