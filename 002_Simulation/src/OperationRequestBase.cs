using System;
using ExitGames.Client.Photon;

abstract class OperationRequestBase : NetworkTaskBase
{
    public OperationRequestBase(string logLvl, string broadcastMessage, int pData) : base(logLvl, broadcastMessage, pData)
    {
        jxs.SetAlternativeBehaviour(new Action(delegate { }), ObfuscatedStrings.GetString(1517074627));
    }

    protected override byte __n1bbc0eb04078e155248edce9()
    {
        return 0;
    }

    protected override short Priority()
    {
        return -1;
    } 

    protected override OperationRequest BuildRequest()
    {
        return new OperationRequest { OperationCode = __n9b008ccc12e2470d44a10799() };
    }

    public override void Execute()
    {
        NetworkSession.pkb().pkc(new BusMessage(this));
    }
}
