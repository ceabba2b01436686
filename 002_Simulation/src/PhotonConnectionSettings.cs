/*
 * Photon connection settings over TCP. It supplies app id, service name, version and region as
 * strings fetched by id, fixed limits for queueing, buffering, timeout, send attempts, channels,
 * delay and priority, and registers two custom serializable types ahead of the base registrations.
 */
using photon = ExitGames.Client.Photon;

internal sealed class PhotonConnectionSettings : IEventBus
{
	public PhotonConnectionSettings() : base(photon.ConnectionProtocol.Tcp, true)
    {
	}

	protected override string GetAppId() {
		return ObfuscatedStrings.GetString(1517076286);
	}

	protected override string ServiceName() {
		return ObfuscatedStrings.GetString(1517151164);
	}

	protected override string GetAppVersion() {
		return ObfuscatedStrings.GetString(1517151142);
	}

	protected override string GetRegion() {
		return ObfuscatedStrings.GetString(1517074791);
	}

	protected override int GetMaxQueuedMessages() {
		return 100;
    }

    protected override int GetMessageBufferSize() {
		return 200;
	}

	protected override int GetTimeoutMilliseconds() 
	{
		// 30000 ms is 30 seconds; with pings every 10000 ms, three ping intervals fit in one
		// timeout.
		return 30000;
	}

	protected override int GetMaxSendAttempts() 
	{
		return 200;
	}

	protected override int GetChannelCount()
	{
		return 1;
	}

	protected override float GetDefaultDelay()
	{
		return 0f;
	}

	protected override byte DefaultChannel()
	{
		return 8;
	}

	protected override byte GetMaxPriority()
	{
		return 50;
	}

	protected override int GetPingIntervalMilliseconds()
	{
		return 10000;
	}

	protected override void RegisterSerializableTypes() {
		Utility.Console.Log("Register Custom Types - Individual Handling 1");
		photon.PhotonPeer.RegisterType(typeof(Friend), Friend.typeCode, Friend.Serialize, Friend.Deserialize);
		// Friend brings its own Serialize and Deserialize, while CardPoliciesRequestData uses the
		// protobuf serializers; Photon needs each registered type code to be distinct.
		photon.PhotonPeer.RegisterType(typeof(CardPoliciesRequestData), CardPoliciesRequestData.typeCode, Services.ProtobufSerialization.Serialize, Services.ProtobufSerialization.Deserialize<CardPoliciesRequestData>);
		// The base registrations run after these two.
		base.RegisterSerializableTypes();
	}
}
