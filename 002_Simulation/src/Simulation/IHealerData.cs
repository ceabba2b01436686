/*
 * Healer record with three settable fields and a ResetData method.
 */
namespace Simulation
{
	public interface IHealerData
	{
		void ResetData();

		bool assistBonusGiven { get; set; }

		int healedHealth { get; set; }

		bool respawnedAtLeastOneCpu { get; set; }
	}
}
