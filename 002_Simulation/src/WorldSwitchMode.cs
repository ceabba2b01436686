/// <summary>
/// The world a switch targets: build mode, the garage, or multiplayer or single-player simulation.
/// </summary>
public enum WorldSwitchMode
{
	BuildMode,
	GarageMode,
	SimulationMP,
	SimulationSP
}
