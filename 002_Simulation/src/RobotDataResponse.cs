using System.Collections.Generic;

internal sealed class RobotDataResponse
{
    public IDictionary<string, byte[]> LoadoutDictionary;
}
