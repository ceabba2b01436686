namespace Mothership
{
	internal sealed class RobotShopItemData
	{
		private readonly uint _cpuAdded;

		public RobotShopItemData(uint cpuAdded)
		{
			_cpuAdded = cpuAdded;
		}

		public uint GetCpuAdded()
		{
			return _cpuAdded;
		}
	}
}
