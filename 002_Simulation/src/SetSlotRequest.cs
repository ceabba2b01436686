/*
 * Request that sends operation 44 with the injected slot value as an int in parameter 48. When the
 * response arrives, that value becomes the only entry of GameStaticState.HashKeys, and the
 * injected holder is returned as the result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class SetSlotRequest: ConnectionRequestBase<UintValueHolder>, IServiceRequest, IAnswerOnComplete<UintValueHolder>, IServiceRequest<UintValueHolder>, cqg
{
	public SetSlotRequest(): base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132388), 0)
	{
	}

	[SpecialName]
	protected override byte GetOperationCode()
	{
		return 44;
	}

	/// <summary>
	/// Must be called before the request is built, because BuildOperationRequest and ParseResponse
	/// both read the slot.
	/// </summary>
	public void Inject(UintValueHolder dependency)
	{
		this.slot = dependency;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.Parameters = new Dictionary<byte, object>();
		// Convert.ToInt32 throws OverflowException for a uint above int.MaxValue, such as
		// 3000000000.
		operationRequest.Parameters[48] = Convert.ToInt32(this.slot.GetValue());
		operationRequest.OperationCode = this.GetOperationCode();
		return operationRequest;
	}

	protected override UintValueHolder ParseResponse(OperationResponse operationResponse)
	{
		GameStaticState.HashKeys = new uint[]
		{
			this.slot.GetValue()
		};
		return this.slot;
	}

	private UintValueHolder slot;
}
