/*
 * Service request with operation code 138 and no parameters. Its response carries a Hashtable
 * under parameter key 159, which is turned into a PowerCurve. isDone becomes true only after that
 * parse succeeds. An alternative behaviour is registered as a no-op action. Complete forwards to
 * OnFinished.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;

internal sealed class FetchDataRequest : ServiceRequestBase<PowerCurve>, IRequestCompletion
{
    public bool isDone
    {
        get { return _isDone; }
    }

    bool _isDone;

    public FetchDataRequest()
        : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127091), 3)
    {
        serviceBehaviour.SetAlternativeBehaviour((() => { return; }), ObfuscatedStrings.GetString(1517074627));
    }

    protected override byte GetOperationCode()
    {
        return 138;
    }

    #region overrides

    private void _SetDone(bool success)
    {
        _isDone = success;
    }

    override protected OperationRequest BuildOperationRequest()
    {
        return new OperationRequest()
        {
            OperationCode = GetOperationCode(),
            Parameters    = new Dictionary<byte, object>()
        };
    }

    override protected PowerCurve ParseResponse(OperationResponse response)
    {
        // The cast and the indexer throw if key 159 is missing or is not a Hashtable, and in that
        // case isDone stays false.
        Hashtable value = (Hashtable)response.Parameters[(byte)159];

        PowerCurve ppd = new PowerCurve(value);

        _SetDone(true);

        return ppd;
    }
    #endregion

    internal void Complete()
    {
        OnFinished();
    }
}
