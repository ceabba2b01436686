/*
 * Numeric codes for chat traffic: events, operation requests and the keys of their parameters.
 * Event and parameter codes are numbered implicitly from 0, so DuplicateLogin is 0 and
 * CanSendPrivateMessage is 27. Operation codes are fixed explicitly from 1 to 14. Each enum is a
 * byte. Inserting a member into an implicitly numbered enum changes the value of every member
 * after it, while explicit numbers stay fixed.
 */
using ChatServiceLayer;

namespace ChatServiceLayer.Photon
{
	public enum ChatEventCode : byte
	{
		DuplicateLogin,
		ChatMessage,
		PrivateChatMessage,
		Sanction,
		PlayerJoinedRoom,
		PlayerLeftRoom,
		PlayerStateUpdate
	}
	public enum ChatOperationCode : byte
	{
		/// <summary>
		/// Numbering starts at 1, so no operation has the value 0.
		/// </summary>
		JoinChatChannel = 1,
		ChatMessage = 2,
		PrivateChatMessage = 3,
		CreateChatChannel = 4,
		LeaveChannel = 5,
		AcknowledgeSanction = 6,
		AddOrUpdateSanction = 7,
		GetChatIgnores = 8,
		IgnoreUser = 9,
		UnignoreUser = 10,
		SubscribeAllJoinedChannels = 11,
		GetSubscribedChannels = 12,
		GetPublicChannelNames = 13,
		GetUserExists = 14
	}
	public enum ChatParameterCode : byte
	{
		Guid,
		ChannelType,
		Text,
		ChannelName,
		Language,
		Sender,
		IsDeveloper,
		Receiver,
		Date,
		Type,
		Added,
		Duration,
		IsMod,
		IsAdmin,
		Result,
		UserNames,
		Password,
		ChannelInfo,
		SubscribedChannels,
		RequiresPassword,
		ChannelNames,
		IsPublicChannel,
		UserName,
		PlayerState,
		UseCustomAvatar,
		AvatarId,
		CustomAvatarBytes,
		CanSendPrivateMessage
	}
}
