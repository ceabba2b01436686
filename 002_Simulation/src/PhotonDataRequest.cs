/*
 * Sends injected bytes as a Photon operation. BuildOperationRequest wraps the data under parameter
 * key 64 with operation code 37. Execute runs the base operation and then sets a flag on the
 * ServiceHub instance.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PhotonDataRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, IServiceRequest<byte[]>, IPhotonOperation
{
    private byte[] _data;

    public PhotonDataRequest()
        : base(ObfuscatedStrings.GetString(1517132922), ObfuscatedStrings.GetString(1517132875), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 37;
    }

    /// <summary>
    /// Must run before the request is built, since BuildOperationRequest reads _data at that time.
    /// </summary>
    public void Inject(byte[] data)
    {
        _data = data;
    }

    public override void Execute()
    {
        base.Execute();
        ServiceHub.GetInstance().SetFlag(true);
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.Parameters = new Dictionary<byte, object> { { 64, _data } };
        request.OperationCode = GetOperationCode();
        return request;
    }
}
