using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;

internal static class RequestBuilder
{
	public static OperationRequest CreateRequest(byte operationCode)
	{
		return new OperationRequest { OperationCode = operationCode, Parameters = new Dictionary<byte, object>() };
	}

	public static ReadOnlyDictionary<CubeTypeID, BuildableItemData> ReadParameter(OperationResponse response, byte parameterCode)
	{
		return (ReadOnlyDictionary<CubeTypeID, BuildableItemData>)response.Parameters[parameterCode];
	}
}
