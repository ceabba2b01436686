/*
 * Sends the client's table of uint pairs to the server and reads back the server's table.
 * BuildRequest serializes a copy of the injected dictionary into parameter 72 of operation 17.
 * ParseResponse reads hex-keyed entries and a tick count, stores both in GameStaticState and wraps
 * them in a WeaponTargetMap. Inject must come before BuildRequest, or the loop over values fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class SyncTableRequest : ConnectionRequestBase<WeaponTargetMap>, IServiceRequest, IAnswerOnComplete<WeaponTargetMap>, IServiceRequest<Dictionary<uint, uint>>, CraftRequest
{
	private Dictionary<uint, uint> values;

	public SyncTableRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517131861), 0)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 17;
	}

	public void Inject(Dictionary<uint, uint> a)
	{
		// Copies the input so later changes by the caller do not alter what is sent.
		this.values = new Dictionary<uint, uint>(a);
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters = new Dictionary<byte, object>();
		Dictionary<uint, uint> table = new Dictionary<uint, uint>();
		foreach (KeyValuePair<uint, uint> pair in this.values)
		{
			table.Add(pair.Key, pair.Value);
		}
		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream();
		formatter.Serialize(stream, table);
		request.Parameters[72] = stream.ToArray();
		request.OperationCode = this.GetOperationCode();
		return request;
	}

	protected override WeaponTargetMap ParseResponse(OperationResponse a)
	{
		Dictionary<string, int> entries = a.Parameters[73] as Dictionary<string, int>;
		long ticks = Convert.ToInt64(a.Parameters[74]);
		ItemDefinition definition = new ItemDefinition();
		// Convert.ToUInt32 throws OverflowException if the tick count is negative or above
		// uint.MaxValue.
		definition.FeatureTotal = Convert.ToUInt32(ticks);
		GameStaticState.LastSyncTicks = ticks;
		if (GameStaticState.UpgradeIdMap == null)
		{
			GameStaticState.UpgradeIdMap = new Dictionary<uint, uint>();
		}
		Dictionary<uint, uint> result = new Dictionary<uint, uint>();
		foreach (KeyValuePair<string, int> entry in entries)
		{
			// Keys are hexadecimal text: "1A" becomes 26.
			uint key = Convert.ToUInt32(entry.Key, 16);
			uint value = Convert.ToUInt32(entry.Value);
			// Entries are merged into the shared map, so ids absent from this response keep their
			// earlier values.
			GameStaticState.UpgradeIdMap[key] = value;
			result[key] = value;
		}
		return new WeaponTargetMap(definition, new Dictionary<uint, uint>(result));
	}
}
