/*
 * Base for connection-level requests. Construction sets quitting the application as the service's
 * alternative behaviour. Execute publishes the request on the service hub bus instead of sending
 * it directly, and two server return codes become exceptions before normal response handling.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using WebServices;

internal abstract class ConnectionRequestBase<T0> : ParsedRequestBase<T0>
{
    public ConnectionRequestBase(string a, string b, int c) : base(a, b, c)
    {
        serviceBehaviour.SetAlternativeBehaviour(new System.Action(Application.Quit), ObfuscatedStrings.GetString(1517062150));
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override short Priority()
    {
        return 9;
    }

    public override void Execute()
    {
        ServiceHub.GetInstance().Publish(new BusMessage(this));
    }

    protected override void HandleResponse(OperationResponse a)
    {
        // Code 125 throws the maintenance-quit exception and 12 throws the code-error exception;
        // every other code reaches the base handler.
        if (a.ReturnCode == 125)
        {
            throw new QuitDueToMaintenanceException(a.DebugMessage);
        }
        if (a.ReturnCode == 12)
        {
            throw new CodeErrorException(a.DebugMessage);
        }
        base.HandleResponse(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetChannel()
    {
        return 0;
    }
}
