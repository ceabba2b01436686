internal sealed class PlayerDataDependency
{
    public readonly string PlayerName;
    public readonly string RobotName;
    public readonly byte[] RobotData;
    public readonly int TeamId;
    public readonly bool IsBot;
    public readonly string Country;
    public readonly int Rank;
    public readonly int[] WeaponOrder;
    public readonly byte[] RobotColourData;
    public int PlatoonId = 255;

    public PlayerDataDependency(string playerName, string robotName, byte[] robotData, uint teamId, bool isBot, string country, int rank, int[] weaponOrder, byte[] robotColourData)
    {
        PlayerName = playerName;
        RobotName = robotName;
        RobotData = robotData;
        TeamId = (int)teamId;
        IsBot = isBot;
        Country = country;
        Rank = rank;
        WeaponOrder = weaponOrder;
        RobotColourData = robotColourData;
    }
}
