/*
 * Asks the server for a yes/no answer. BuildOperationRequest sends operation 102 with an empty
 * parameter table, and ParseResponse turns the reply into a bool.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class BoolOperationRequest : ConnectionRequestBase<bool>, IServiceRequest, IAnswerOnComplete<bool>, VerifyConnectionRequest
{
	public BoolOperationRequest()
		: base(ObfuscatedStrings.GetString(1517132945), ObfuscatedStrings.GetString(1517088880), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 102;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			Parameters = new Dictionary<byte, object>(),
			OperationCode = GetOperationCode()
		};
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// If the reply has no key 111, this line throws KeyNotFoundException. If the value at that
		// key can't be converted, Convert throws.
		bool result = Convert.ToBoolean(response.Parameters[(byte)111]);
		return result;
	}
}
