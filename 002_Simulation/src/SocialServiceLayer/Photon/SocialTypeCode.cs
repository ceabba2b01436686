/*
 * Social entry kinds sent as bytes: Friend is 0 and PlatoonMember is 1.
 */
namespace SocialServiceLayer.Photon
{
	public enum SocialTypeCode : byte
	{
		Friend,
		PlatoonMember
	}
}
