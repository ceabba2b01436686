namespace SocialServiceLayer
{
	public class ClanInfo
	{
		public string ClanName { get; set; }

		public string ClanDescription { get; set; }

		public ClanType ClanType { get; set; }

		public int ClanSize { get; set; }

		public byte[] ClanAvatar { get; set; }

		public ClanInfo()
		{
		}

		public ClanInfo(string clanName, string clanDescription, ClanType clanType, int clanSize)
		{
			ClanName = clanName;
			ClanDescription = clanDescription;
			ClanType = clanType;
			ClanSize = clanSize;
		}
	}
}
