/*
 * Base for Photon operation requests. It fixes channel 0 and priority -1, builds an
 * OperationRequest from the subclass's operation code, and on Execute wraps itself in a BusMessage
 * passed to the NetworkSession singleton.
 */
using System;
using ExitGames.Client.Photon;

abstract class OperationRequestBase : NetworkTaskBase
{
    public OperationRequestBase(string logLvl, string broadcastMessage, int pData) : base(logLvl, broadcastMessage, pData)
    {
        // Registers an empty action as the alternative behaviour under a named key, so that case
        // does nothing.
        serviceBehaviour.SetAlternativeBehaviour(new Action(delegate { }), ObfuscatedStrings.GetString(1517074627));
    }

    protected override byte GetChannel()
    {
        return 0;
    }

    protected override short Priority()
    {
        return -1;
    } 

    protected override OperationRequest BuildOperationRequest()
    {
        // Only the operation code is set; no parameters are attached here.
        return new OperationRequest { OperationCode = GetOperationCode() };
    }

    public override void Execute()
    {
        NetworkSession.GetInstance().pkc(new BusMessage(this));
    }
}
