using System.Collections.Generic;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class dmo : DelayedFallbackTask, IServiceRequest, IAnswerOnComplete, IServiceRequest<cev>, tl
{
    private cev _data;

    public dmo() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075048), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)ChatOperationCode.CreateChatChannel;
    }

    public void Inject(cev data)
    {
        _data = data;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();
        parameters[(byte)ChatParameterCode.ChannelName] = _data.ChannelName;
        parameters[(byte)ChatParameterCode.ChannelType] = _data.ChannelType;
        if (!string.IsNullOrEmpty(_data.Password))
        {
            parameters[(byte)ChatParameterCode.Password] = _data.Password;
        }
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }
}
