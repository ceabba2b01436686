/*
 * Requests the server clock with operation code 63 and no parameters, and returns it as a UTC
 * DateTime.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class ServerTimeRequest : BoolOperationBase<DateTime>, IServiceRequest, IAnswerOnComplete<DateTime>, ClockRequest
{
    public ServerTimeRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130748), 0) {}

    protected override byte GetOperationCode()
    {
        return 63;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest()
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object>()
        };
    }

    protected override DateTime ParseResponse(OperationResponse operationResponse)
    {
        // Parameter 71 must be a boxed long holding a Windows file time in 100-nanosecond ticks.
        // Any other type fails the cast, and a negative value makes FromFileTimeUtc throw.
        long _timestamp = (long) operationResponse.Parameters[71];
        return DateTime.FromFileTimeUtc(_timestamp);
    }
}
