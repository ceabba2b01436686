/*
 * Sends operation 78 with a single name taken from an injected NamedString, then applies the reply
 * to shared GameStaticState. The name goes in a one-element array under key 84, with a false flag
 * under key 90. ParseResponse merges the key 73 table into UpgradeIdMap, parsing each key as
 * hexadecimal. It also removes the first pending notification whose loot table name equals the
 * sent name, and it always reports true.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using System;
using System.Collections.Generic;
using System.Text;
using Utility;

internal sealed class ClearInviteRequest : ConnectionRequestBase<bool>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<bool>, Svelto.ServiceLayer.IServiceRequest<NamedString>, IClearInviteHandler
{
	public ClearInviteRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126349), ((byte)(0)))
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 78;
	}

	public void Inject(NamedString name)
	{
		// Must run before the request is built. Only the string value is kept.
		inviteName = name.Value;
	}

	protected override global::ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		global::ExitGames.Client.Photon.OperationRequest request;
		request = new global::ExitGames.Client.Photon.OperationRequest();
		request.OperationCode = GetOperationCode();
		System.Collections.Generic.Dictionary<byte, object> parameterTable = new System.Collections.Generic.Dictionary<byte, object>();
		string[] names = new string[1] { string.Empty };
		names[0] = inviteName;
		parameterTable.Add(((byte)(84)), ((object)(names)));
		parameterTable.Add(((byte)(90)), ((object)(false)));
		System.Collections.Generic.Dictionary<byte, object> parameters = parameterTable;
		request.Parameters = parameters;
		return request;
	}

	protected override bool ParseResponse(global::ExitGames.Client.Photon.OperationResponse response)
	{
		// Created lazily. Existing entries are kept, and matching keys are overwritten one by one.
		if (ReferenceEquals(global::GameStaticState.UpgradeIdMap, null))
		{
			global::GameStaticState.UpgradeIdMap = new System.Collections.Generic.Dictionary<uint, uint>();
		}

		global::System.Collections.Generic.Dictionary<string, int> idTable = (((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(73))] as System.Collections.Generic.Dictionary<string, int>);
		using (System.Collections.Generic.Dictionary<string, int>.Enumerator enumerator = idTable.GetEnumerator())
		{
			global::System.Collections.Generic.KeyValuePair<string, int> entry;
			while (enumerator.MoveNext())
			{
				entry = enumerator.Current;
				// Keys are parsed as base 16, so "ff" becomes 255. A non-hex key throws
				// FormatException, and a negative value throws OverflowException on the line
				// below.
				uint key = global::System.Convert.ToUInt32(entry.Key, 16);
				uint value = global::System.Convert.ToUInt32(entry.Value);
				global::GameStaticState.UpgradeIdMap[key] = value;
			}
		}

		if (ReferenceEquals(global::GameStaticState.PendingNotifications, null))
		{
			global::GameStaticState.PendingNotifications = new System.Collections.Generic.List<CrateData>();
		}

		for (int index = 0; index < global::GameStaticState.PendingNotifications.Count; index++)
		{
			// CompareTo uses culture-sensitive comparison. The break means only the first matching
			// notification is removed.
			if (global::GameStaticState.PendingNotifications[index].mLootTableName.CompareTo(inviteName) == 0)
			{
				global::GameStaticState.PendingNotifications.RemoveAt(index);
				break;
			}
		}

		return true;
	}

	private string inviteName;
}
