namespace Network.Util
{
	public static class NetworkMsgType
	{
		public const short RobotMotion = 100;
	}
}
