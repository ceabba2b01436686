/*
 * Requests a pair of codes as Photon operation 95, with no parameters, and builds a UintPair2 from
 * the reply.
 */
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PairRequest : ConnectionRequestBase<UintPair2>, IServiceRequest, IAnswerOnComplete<UintPair2>, IGetCodes
{
	public PairRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 95;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode()
		};
	}

	/// <summary>
	/// Reads both values from the hashtable under parameter 100. Convert.ToUInt32 throws
	/// OverflowException for negative values or values that are too large.
	/// </summary>
	protected override UintPair2 ParseResponse(OperationResponse photonAnswer)
	{
		Hashtable parameter = photonAnswer.Parameters[100] as Hashtable;
		UintPair2 result = new UintPair2(Convert.ToUInt32(parameter[ObfuscatedStrings.GetString(1517129810)]), Convert.ToUInt32(parameter[ObfuscatedStrings.GetString(1517129784)]));
		return result;
	}
}
