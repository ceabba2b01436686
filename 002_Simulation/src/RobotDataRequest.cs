using Svelto.DataStructures;

internal sealed class RobotDataRequest
{
    public readonly ReadOnlyDictionary<string, PlayerDataDependency> playersData;

    public RobotDataRequest(ReadOnlyDictionary<string, PlayerDataDependency> playersData)
    {
        this.playersData = playersData;
    }
}
