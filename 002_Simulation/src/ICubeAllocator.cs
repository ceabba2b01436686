using Simulation.Hardware.Weapons;

internal interface ICubeAllocator
{
    void aaoq(TargetType targetType, int targetId, CubeCounter.CubeTypeCounts counts);
}
