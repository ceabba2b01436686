using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal abstract class ParsedRequestBase<T> : RequestBase<T>
{
    protected ParsedRequestBase(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    protected override T ParseResponse(OperationResponse response)
    {
        throw new InvalidOperationException();
    }
}
