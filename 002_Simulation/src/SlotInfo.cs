internal sealed class SlotInfo
{
	public uint Number;

	public string Label;

	public string SlotIdentifier;

	public SlotInfo(uint number, string label, string slotIdentifier)
	{
		Number = number;
		Label = label;
		SlotIdentifier = slotIdentifier;
	}
}
