/*
 * Network channels numbered 0 to 3, from ReliableChannel to DestructionChannel.
 */
namespace Network.UNet
{
	public enum DefaultNetworkChannels
	{
		ReliableChannel,
		UnreliableChannel,
		MovementChannel,
		DestructionChannel
	}
}
