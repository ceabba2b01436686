/*
 * Builds operation request 5 carrying a key and a category. Inject must be called before the
 * request is built; otherwise both parameters keep their default values.
 */
using System.Collections.Generic;
using System.Text;
using ExitGames.Client.Photon;
using Svelto.Command;
using Svelto.ESX;
using Svelto.ObjectManagement;
using Svelto.ServiceLayer;
using Svelto.WeakEvents;

internal sealed class RoomJoinRequest2 : DelayedFallbackTask, IServiceRequest, IAnswerOnComplete, IServiceRequest<CaseInsensitiveKey>, IRoomOperation
{
    string _key;
    ChatColourKey _category;

    public RoomJoinRequest2():base(ObfuscatedStrings.GetString(1517075090), ObfuscatedStrings.GetString(1517075048), 0)
    {}

    protected override byte GetOperationCode()
    {
        return 5;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var dictionary = new Dictionary<byte, object>();

        // Byte keys 3 and 1 carry the key and the category in the request parameters.
        dictionary[3] = _key;
        dictionary[1] = _category;

        return new OperationRequest() { Parameters = dictionary };
    }

    public void Inject(CaseInsensitiveKey info)
    {
        _key      = info.Key;
        _category = info.Category;
    }
}
