/*
 * Base for network operations that run at priority 9 on channel 0. Their failure dialog offers
 * quitting the application as the alternative action.
 */
using System;
using UnityEngine;
using WebServices;

internal abstract class ExitAwareOperation : NetworkTaskBase
{
	public ExitAwareOperation(string name, string body, int tag) : base(name, body, tag)
	{
		serviceBehaviour.SetAlternativeBehaviour(new Action(delegate
		{
			Application.Quit();
		}), ObfuscatedStrings.GetString(1517062150));
	}
	
	protected override short Priority()
	{
		return 9;
	}
	
	public override void Execute()
	{
		// Execute does not send the operation itself; it publishes it on the service hub bus.
		ServiceHub.GetInstance().Publish(new BusMessage(this));
	}
	
	public override void OnOperationResponse(ExitGames.Client.Photon.OperationResponse photonResponse)
	{
		// Codes 125 and 12 throw before base handling, so base never sees them.
		if (photonResponse.ReturnCode == 125)
		{
			throw new QuitDueToMaintenanceException(photonResponse.DebugMessage);
		}
		if (photonResponse.ReturnCode == 12)
		{
			throw new CodeErrorException(photonResponse.DebugMessage);
		}
		base.OnOperationResponse(photonResponse);
	}
	
	protected override byte GetChannel()
	{
		return 0;
	}
}
