/*
 * Player id and name, plus controller bindings keyed by int slot.
 */
using System.Collections.Generic;

sealed class PlayerSlotData
{
	public int Id;
	public string Name;
	public Dictionary<int, ControllerBinding> Slots = new Dictionary<int, ControllerBinding>();

	public PlayerSlotData()
	{
	}
}
