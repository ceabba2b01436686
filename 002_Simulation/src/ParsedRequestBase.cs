using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal abstract class ParsedRequestBase<T> : RequestBase<T>
{
    protected ParsedRequestBase(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    protected IServiceAnswer<T> kda()
    {
        return GetAnswer();
    }

    protected IServiceAnswer<T> GetCallback()
    {
        return GetAnswer();
    }

    protected override T ParseResponse(OperationResponse response)
    {
        return ParseOperationResponse(response);
    }

    protected virtual T ParseOperationResponse(OperationResponse response)
    {
        return __nc54d568d2b4b720756600d7a(response);
    }

    protected virtual T __nc54d568d2b4b720756600d7a(OperationResponse response)
    {
        return ProcessResponse(response);
    }

    protected new virtual T ProcessResponse(OperationResponse response)
    {
        return ReadResponse(response);
    }

    protected new virtual T ReadResponse(OperationResponse response)
    {
        return ApplyResponse(response);
    }

    protected virtual T ApplyResponse(OperationResponse response)
    {
        return BuildResult(response);
    }

    protected virtual T BuildResult(OperationResponse response)
    {
        return ParseCubeCounts(response);
    }

    protected virtual T ParseCubeCounts(OperationResponse response)
    {
        throw new InvalidOperationException(GetType() + " does not read the response to operation " + response.OperationCode);
    }
}
