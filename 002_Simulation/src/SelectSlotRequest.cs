/*
 * Sends operation 120 to the server to select a slot. The slot value is passed as parameter 143.
 * Inject must supply the SlotIndex before the request is built.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class SelectSlotRequest : BoolOperationBase<bool>, IServiceRequest, IAnswerOnComplete<bool>, IServiceRequest<SlotIndex>, IRequestMarker4
{
	public SelectSlotRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517133062), 0)
	{
	}

	void IServiceRequest<SlotIndex>.Inject(SlotIndex value)
	{
		this._slot = value;
	}

	protected override byte GetOperationCode()
	{
		return 120;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.OperationCode = GetOperationCode();
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		// The slot value is converted to Int32 as the payload type for key 143.
		parameters.Add((byte)143, Convert.ToInt32(this._slot.value));
		request.Parameters = parameters;
		return request;
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// The response body is ignored; on any response, the slot value is stored in
		// GameStaticState.RetryCount and true is returned.
		GameStaticState.RetryCount = (int?)this._slot.value;
		return true;
	}

	private SlotIndex _slot;
}
