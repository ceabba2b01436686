/*
 * Asks the chat service over Photon about a user name. Inject stores the name,
 * BuildOperationRequest packs it under the UserName parameter with operation code 14, and
 * ParseResponse turns the reply into a ChatUserNameResult. The name is read back only when the
 * reply's CanSendPrivateMessage status is Allowed. Any other status yields a result with an empty
 * name and that status.
 */
using System.Collections.Generic;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ChatUserNameRequest : ArrayRequestBase<ChatUserNameResult>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ChatUserNameResult>, IChatUserNameRequest
{
    string _userName;

    public ChatUserNameRequest() : base(ObfuscatedStrings.GetString(1517075374), ObfuscatedStrings.GetString(1517075343), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 14;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();

        // Sends whatever Inject stored last, so Inject has to run before the request is built;
        // until then the field is null.
        ParameterDictionaryExtensions.AddParameter<string>(parameters, ChatParameterCode.UserName, _userName);

        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override ChatUserNameResult ParseResponse(OperationResponse response)
    {
        var parameters = (Dictionary<byte, object>)response.Parameters;

        PrivateMessageStatus status = ParameterDictionaryExtensions.GetParameter<PrivateMessageStatus>(parameters, ChatParameterCode.CanSendPrivateMessage);

        // Defaults to an empty string, so a refused status produces a result with no name rather
        // than a null one.
        string userName = string.Empty;

        if (status == PrivateMessageStatus.Allowed)
        {
            userName = ParameterDictionaryExtensions.GetParameter<string>(parameters, ChatParameterCode.UserName);
        }

        return new ChatUserNameResult(userName, status);
    }

    public void Inject(string userName)
    {
        _userName = userName;
    }
}
