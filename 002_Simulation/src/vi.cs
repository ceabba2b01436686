using System.Collections.Generic;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class vi : DelayedFallbackTask, IServiceRequest, IAnswerOnComplete, IServiceRequest<dpd>, bma
{
    private dpd _data;

    public vi() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075048), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)ChatOperationCode.ChatMessage;
    }

    public void Inject(dpd data)
    {
        _data = data;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();
        parameters[(byte)ChatParameterCode.ChannelName] = _data.ChannelName;
        parameters[(byte)ChatParameterCode.ChannelType] = _data.ChannelType;
        parameters[(byte)ChatParameterCode.Text] = _data.Text;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }
}
