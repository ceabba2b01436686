/*
 * Sends operation 86 with a serialized filter state under key 92. The byte array returned under
 * key 93 is wrapped in an ItemListDeserializer. Inject must run first, because
 * BuildOperationRequest reads filterState.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using System.Collections.Generic;
using System.Text;

internal sealed class SaveDataRequest : ConnectionRequestBase<ItemListDeserializer>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<ItemListDeserializer>, Svelto.ServiceLayer.IServiceRequest<ItemFilterState>, ISaveDataHandler
{
	public SaveDataRequest() : base(ObfuscatedStrings.GetString(1517125874), ObfuscatedStrings.GetString(1517128667), ((byte)(0)))
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 86;
	}

	public void Inject(ItemFilterState state)
	{
		// Stored as a new ItemFilterState constructed from the caller's object.
		filterState = new global::ItemFilterState(state);
	}

	protected override global::ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		global::ExitGames.Client.Photon.OperationRequest request;
		request = new global::ExitGames.Client.Photon.OperationRequest();
		request.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		((System.Collections.Generic.Dictionary<byte, object>)(request.Parameters))[((byte)(92))] = ((object)(filterState.Serialize()));
		request.OperationCode = GetOperationCode();
		return request;
	}

	protected override ItemListDeserializer ParseResponse(global::ExitGames.Client.Photon.OperationResponse response)
	{
		// The as cast passes null on to the deserializer if key 93 holds something other than a
		// byte array. A missing key throws.
		byte[] data = (((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(93))] as byte[]);
		return new global::ItemListDeserializer(data);
	}

	private ItemFilterState filterState;
}
