/*
 * Fetches the match state with operation code 40 and an empty parameter set, then turns the
 * response into a SpawnSnapshot while also rewriting shared GameStaticState. Parameter 43 becomes
 * both the seed and the only hash key, and parameter 58 becomes the list of indices. Parameter 44
 * holds one table per entry, and each table is parsed into ItemSlotData and mirrored into
 * EntityLookup. IsPreview is virtual so that a subclass can keep locked entries in the snapshot.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal class MatchStateRequest : ConnectionRequestBase<SpawnSnapshot>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<SpawnSnapshot>, ITaskCompletion
{
public MatchStateRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127506), 3)
{
}

bool _isDone;
public bool isDone { get { return _isDone; } }
void SetIsDone(bool value)
{
    _isDone = value;
}


/// <summary>
/// Returning true keeps locked entries in the snapshot, while this false return drops them.
/// </summary>
public virtual bool IsPreview()
{
    return false;
}

protected override byte GetOperationCode ()
{
    return 40;
}

protected override OperationRequest BuildOperationRequest ()
{
    return new OperationRequest {Parameters = new Dictionary< byte, object >(), OperationCode = GetOperationCode()};
}

protected override SpawnSnapshot ParseResponse(OperationResponse operationResponse)
{
    var returnValue = new SpawnSnapshot();

    Dictionary<int, Hashtable> frameData = (Dictionary<int, Hashtable>)operationResponse.Parameters[(byte)44];
    int getFrameTime = Convert.ToInt32(operationResponse.Parameters[(byte)43]);
    // The cast to uint wraps negative values, so -1 becomes 4294967295, for both the hash key and
    // the seed.
    GameStaticState.HashKeys = new uint[]{(uint)getFrameTime};
    returnValue.seed = (uint)getFrameTime;
    // Cleared before refilling so that indices from an earlier response don't linger. The snapshot
    // and PendingIndices get the same values.
    GameStaticState.PendingIndices.Clear();
    var myPlayerIDsInFrame = new FasterList<int>();
    var objects = (object[])operationResponse.Parameters[(byte)58];
    for (int i = 0; i < objects.Length; i++)
    {
        var librarytype = System.Convert.ToInt32(objects[i]);
        myPlayerIDsInFrame.Add(librarytype);
    }
    returnValue.indices = myPlayerIDsInFrame;
    GameStaticState.PendingIndices.AddRange(myPlayerIDsInFrame);
    // EntityLookup is cleared here, so any config found below can only come from an earlier entry
    // in this same response.
    GameStaticState.EntityLookup.Clear();
    var playerComponentDatas = new FasterList<ItemSlotData>();
    foreach (var frame in frameData)
    {
        var ht = frame.Value;
        var playerData = new ItemSlotData((uint)frame.Key);
        playerData.displayName = (string) ht[ObfuscatedStrings.GetString(1517074114)];
        playerData.price = System.Convert.ToUInt32(ht[ObfuscatedStrings.GetString(1517127476)]);
        playerData.maxCount = (uint)System.Convert.ToInt32(ht[ObfuscatedStrings.GetString(1517127462)]);
        // An entry is enabled only when its max count is positive and the flag is false, so a
        // maxCount of 0 disables it whatever the flag says.
        playerData.isEnabled = playerData.maxCount > 0 && !System.Convert.ToBoolean(ht[ObfuscatedStrings.GetString(1517127450)]);
        var weaponFireTimes =
            (System.Collections.Generic.Dictionary<
                string,
                Int32>)(ht[ObfuscatedStrings.GetString(1517127433)]);
        var weaponFireTimes2 = new Dictionary<uint, uint>((weaponFireTimes.Count));
        foreach (var item in weaponFireTimes)
        {
            // Keys arrive as hex strings and are parsed in base 16, so "1A" becomes 26, and
            // FormatHex8 turns 26 back into "0000001a".
            weaponFireTimes2[
                System.Convert.ToUInt32(
                    item.Key,
                    16)] = (uint)
                item.Value;
        }
        playerData.propertyValues = weaponFireTimes2;
        var moveCats = (int[])(ht[ObfuscatedStrings.GetString(1517127417)]);
        playerData.movementCategories = new Svelto.DataStructures.FasterList<MovementCategory>();
        foreach (int moveCat in moveCats)
        {
            playerData.movementCategories.Add((MovementCategory)moveCat);
        }

        var equippedHardpointGUID = new UniqueSlotIdentifier((uint) System.Convert.ToInt64(ht[ObfuscatedStrings.GetString(1517127394)]), (uint) System.Convert.ToInt64(ht[ObfuscatedStrings.GetString(1517127378)]));
        playerData.slotIdentifier = equippedHardpointGUID;


        playerData.version = System.Convert.ToUInt32(ht[ObfuscatedStrings.GetString(1517127362)]);
        playerData.rank = System.Convert.ToUInt32(ht[ObfuscatedStrings.GetString(1517127337)]);

        playerData.isLocked = false;
        // The lock value is optional, and a missing key leaves the entry unlocked.
        if (ht.ContainsKey(ObfuscatedStrings.GetString(1517127320)))
            playerData.isLocked = System.Convert.ToBoolean(ht[ObfuscatedStrings.GetString(1517127320)]);

        var controlData = System.Convert.ToInt32(ht[ObfuscatedStrings.GetString(1517127300)]);
        var controlType = ControlType.NotSet;
        // Only 0 and 1 map to a ControlType, so any other value, such as 2, stays NotSet.
        if (controlData == 0 || controlData == 1)
            controlType = (ControlType)controlData;

        playerData.controls.controlType = controlType;

        var verticalStrafingValue = System.Convert.ToBoolean(ht[ObfuscatedStrings.GetString(1517127281)]);
        playerData.controls.verticalStrafing = verticalStrafingValue;

        if ((playerData.isLocked == false || IsPreview()))
        {
            playerComponentDatas.Add(playerData);
        }

        // Every entry updates EntityLookup, including locked entries that are left out of the
        // snapshot.
        MachineConfig local;
        if (!GameStaticState.EntityLookup.ContainsKey(playerData.id))
            local = GameStaticState.EntityLookup[playerData.id] = new MachineConfig();
        else
            local = GameStaticState.EntityLookup[playerData.id];

        local.MachineName = playerData.displayName;
        local.MovementCategories = playerData.movementCategories;
        local.SlotIdentifier = playerData.slotIdentifier;
        local.Controls = playerData.controls;
    }

    returnValue.entries = playerComponentDatas;
    // An exception from any of the casts above leaves isDone false.
    SetIsDone(true);
    return returnValue;
}

public static string FormatHex8(uint data)
{
    // Produces lowercase hex padded to eight digits, so 255 gives "000000ff".
    return System.Convert.ToString(((long)data), 16).PadLeft(8, '0');
}
}
