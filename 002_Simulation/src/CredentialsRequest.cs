/*
 * Sends a member-code packet to the server as Photon operation 46. Inject copies the packet's id,
 * level and player name into fields, and BuildOperationRequest then puts them under parameter keys
 * 31, 44 and 1.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class CredentialsRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<MemberCodePacket>, ISendMemberCodePacketOperation
{
	public CredentialsRequest() : base(ObfuscatedStrings.GetString(1517150426), ObfuscatedStrings.GetString(1517150392), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 46;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>
			{
				{
					(byte)31,
					this._id
				},
				{
					(byte)44,
					this._level
				},
				{
					(byte)1,
					this._playerName
				}
			}
		};
	}

	/// <summary>
	/// Must run before the request is built, or all three parameters go out as null.
	/// </summary>
	public void Inject(MemberCodePacket data)
	{
		this._id = data.id;
		this._level = data.level;
		this._playerName = data.playerName;
	}

	private string _id;

	private string _level;

	private string _playerName;
}
