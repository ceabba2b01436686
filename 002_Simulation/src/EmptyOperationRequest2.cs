/*
 * Leave-world request that builds a Photon operation request with code 132 and an empty parameter
 * dictionary, taking its two base strings by id and a zero from the constructor.
 */
using System.Collections.Generic;

internal sealed class EmptyOperationRequest2 : ExitAwareOperation, ILeaveWorldRequest
{
	public EmptyOperationRequest2() : base(ObfuscatedStrings.GetString(1517133776), ObfuscatedStrings.GetString(1517133751), 0)
	{}
	
	protected override byte GetOperationCode() { return 132; }

	protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		
		return new ExitGames.Client.Photon.OperationRequest
		{
			Parameters = new Dictionary<byte, object> {}, 
			OperationCode = GetOperationCode()
		};
	}

}
