namespace Simulation
{
	public enum GameStateResult
	{
		Quit,
		Won,
		Lost
	}
}
