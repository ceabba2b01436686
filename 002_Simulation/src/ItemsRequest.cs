using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ItemsRequest : BoolOperationBase<ReadOnlyDictionary<uint, CachedEntry>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ReadOnlyDictionary<uint, CachedEntry>>, EntryListRequest
{
    private const string VersionKey = "version";
    private const string NameKey = "name";
    private const string DescriptionKey = "description";

    public ItemsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public override void Execute()
    {
        if (GameStaticState.ItemDefinitionsById != null)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new ReadOnlyDictionary<uint, CachedEntry>(GameStaticState.ItemDefinitionsById));
            }
            Complete();
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetSpecialItemList;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override ReadOnlyDictionary<uint, CachedEntry> ParseResponse(OperationResponse response)
    {
        Dictionary<string, Hashtable> items = (Dictionary<string, Hashtable>)response.Parameters[1];
        Dictionary<uint, CachedEntry> entries = new Dictionary<uint, CachedEntry>();
        foreach (KeyValuePair<string, Hashtable> item in items)
        {
            Hashtable data = item.Value;
            entries[Convert.ToUInt32(item.Key)] = new CachedEntry(Convert.ToUInt32(data[VersionKey]), (string)data[NameKey], (string)data[DescriptionKey]);
        }
        GameStaticState.ItemDefinitionsById = entries;
        return new ReadOnlyDictionary<uint, CachedEntry>(entries);
    }
}
