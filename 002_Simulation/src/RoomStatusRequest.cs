/*
 * Request that sends operation 61 with an empty parameter map. It builds a cbf from three entries
 * of the hashtable in response parameter 69: a bool, an int and a bool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class RoomStatusRequest: ConnectionRequestBase<cbf>, IServiceRequest, IAnswerOnComplete<cbf>, uy
{
	public RoomStatusRequest(): base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517133237), 0)
	{
	}

	[SpecialName]
	protected override byte GetOperationCode()
	{
		return 61;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			Parameters = new Dictionary<byte, object>(),
			OperationCode = this.GetOperationCode()
		};
	}

	protected override cbf ParseResponse(OperationResponse operationResponse)
	{
		Hashtable hashtable = (Hashtable)operationResponse.Parameters[69];
		// Convert turns a missing entry, which reads as null, into false or 0 instead of throwing.
		// A missing parameter 69, however, throws from the dictionary indexer.
		return new cbf(Convert.ToBoolean(hashtable[ObfuscatedStrings.GetString(1517133205)]), Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517133186)]), Convert.ToBoolean(hashtable[ObfuscatedStrings.GetString(1517133163)]));
	}
}
