/*
 * Connection request using operation code 20 with no parameters. The response is read as a bool
 * under key 20 and a string under key 19, which are wrapped in a StatusMessage.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;

internal sealed class GetLoginStatusRequest : ConnectionRequestBase<StatusMessage>, IRequestMarker2
{
    public GetLoginStatusRequest()
        : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517029975), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 20;
    }

    #region overrides

    override protected OperationRequest BuildOperationRequest()
    {
        return new OperationRequest()
        {
            Parameters    = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    override protected StatusMessage ParseResponse(OperationResponse response)
    {
        // The casts throw if either key is missing or holds a different type.
        bool status    = (bool)response.Parameters[(byte)20];
        string message = (string)response.Parameters[(byte)19];

        return new StatusMessage(status, message);
    }
    #endregion
}
