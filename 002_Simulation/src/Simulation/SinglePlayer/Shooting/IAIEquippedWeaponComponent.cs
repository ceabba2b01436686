/*
 * Settable ItemCategory of the weapon an AI bot has equipped.
 */
namespace Simulation.SinglePlayer.Shooting
{
	public interface IAIEquippedWeaponComponent
	{
		ItemCategory itemCategory { get; set; }
	}
}
