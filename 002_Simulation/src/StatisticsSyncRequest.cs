/*
 * Sends a uint-to-uint map to the service and stores the map that comes back.
 * BuildOperationRequest serializes a copy of the injected data with BinaryFormatter into key 72
 * under operation code 64. ParseResponse reads key 73 as a string-to-int map whose keys are
 * hexadecimal, and key 74 as a number. That number becomes LastSyncTicks and the returned
 * FeatureTotal. Entries are merged into GameStaticState.UpgradeIdMap, and only this reply's
 * entries are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class StatisticsSyncRequest : ConnectionRequestBase<WeaponTargetMap>, IServiceRequest, IAnswerOnComplete<WeaponTargetMap>, IServiceRequest<Dictionary<uint, uint>>, CommitRequest
{
    private Dictionary<uint, uint> datBoost;
    public StatisticsSyncRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126316), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 64;
    }

    public void Inject(Dictionary<uint, uint> chassisData)
    {
        // Copies the caller's map, so later changes to it do not alter the request; Inject must
        // run before the request is built.
        this.datBoost = new Dictionary<uint, uint>(chassisData);
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest operationRequest = new OperationRequest();
        operationRequest.Parameters = new Dictionary<byte, object>();
        
        Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
        
        foreach (KeyValuePair<uint, uint> keyValuePair in this.datBoost)
        {
            dictionary.Add(keyValuePair.Key, keyValuePair.Value);
        }
        
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, dictionary);
        ((Dictionary<byte, object>)operationRequest.Parameters)[72] = memoryStream.ToArray();
        
        operationRequest.OperationCode = this.GetOperationCode();
        
        return operationRequest;
    }

    protected override WeaponTargetMap ParseResponse(OperationResponse i_response)
    {
        // 'as' yields null for any other type, and the loop below would then throw.
        Dictionary<string, int> dictionary = ((Dictionary<byte, object>)i_response.Parameters)[73] as Dictionary<string, int>;
        long num = Convert.ToInt64(((Dictionary<byte, object>)i_response.Parameters)[74]);
        ItemDefinition itemDefinition = new ItemDefinition();
        // Convert.ToUInt32 throws OverflowException if the value is negative or above
        // uint.MaxValue.
        itemDefinition.FeatureTotal = Convert.ToUInt32(num);
        GameStaticState.LastSyncTicks = num;
        
        // The global map is created lazily and is never cleared here; existing keys are
        // overwritten and others are kept.
        if (GameStaticState.UpgradeIdMap == null)
        {
            GameStaticState.UpgradeIdMap = new Dictionary<uint, uint>();
        }
        
        Dictionary<uint, uint> dictionary2 = new Dictionary<uint, uint>();
        
        foreach (KeyValuePair<string, int> keyValuePair in dictionary)
        {
            // Keys are parsed as base 16; for example, "1A" becomes 26.
            uint key = Convert.ToUInt32(keyValuePair.Key, 16);
            // A negative value throws OverflowException.
            uint num2 = Convert.ToUInt32(keyValuePair.Value);
            GameStaticState.UpgradeIdMap[key] = num2;
            dictionary2[key] = num2;
        }
        
        return new WeaponTargetMap(itemDefinition, new Dictionary<uint, uint>(dictionary2));
    }
}
