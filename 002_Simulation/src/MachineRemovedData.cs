/// <summary>
/// Carries a removed machine's id together with its name and related registries. MachineEventRelay
/// reads only MachineId, which it passes to RemoveMachine.
/// </summary>
internal sealed class MachineRemovedData
{
	public MachineRemovedData(int machineId, string name, TargetRegistry config, TargetHandlerRegistry layout, ActiveTargetChecker registry)
	{
		this.MachineId = machineId;
		this.Name = name;
		this.Config = config;
		this.Layout = layout;
		this.Registry = registry;
	}

	public int MachineId;

	public string Name;

	public TargetRegistry Config;

	public TargetHandlerRegistry Layout;

	public ActiveTargetChecker Registry;
}
