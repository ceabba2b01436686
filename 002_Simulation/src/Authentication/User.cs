using System.Collections.Generic;

namespace Authentication
{
	public sealed class User
	{
		static User _instance;

		public string Username { get; set; }

		public string EmailAddress { get; set; }

		public List<string> Flags { get; set; }

		public string UserBuildNo { get; set; }

		User()
		{
			Flags = new List<string>();
		}

		public static User Instance()
		{
			if (_instance == null)
				_instance = new User();
			return _instance;
		}
	}
}
