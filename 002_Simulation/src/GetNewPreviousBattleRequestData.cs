internal sealed class GetNewPreviousBattleRequestData
{
    public readonly int ConfigId;
    public readonly int UserId;
    public readonly int ChasisId;
    public readonly int MineId;
    public readonly int PlasmaId;
    public readonly int Team;
    public readonly int bIsQuantumCloak;
    public readonly int bIsAPU;
    public readonly float waitTime;

    public GetNewPreviousBattleRequestData(int configId, int userId, int chasisId, int mineId, int plasmaId, int team, int isQuantumCloak, int isAPU, float waitTime)
    {
        ConfigId = configId;
        UserId = userId;
        ChasisId = chasisId;
        MineId = mineId;
        PlasmaId = plasmaId;
        Team = team;
        bIsQuantumCloak = isQuantumCloak;
        bIsAPU = isAPU;
        this.waitTime = waitTime;
    }
}
