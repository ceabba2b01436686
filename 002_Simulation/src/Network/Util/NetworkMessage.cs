namespace Network.Util
{
	public sealed class NetworkMessage : UnityEngine.Networking.MessageBase
	{
		public byte type;

		public byte[] data;
	}
}
