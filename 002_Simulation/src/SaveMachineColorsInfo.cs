internal sealed class SaveMachineColorsInfo
{
	public readonly uint machineId;

	public readonly byte[] colorData;

	public SaveMachineColorsInfo(uint machineId, byte[] colorData)
	{
		this.machineId = machineId;
		this.colorData = colorData;
	}
}
