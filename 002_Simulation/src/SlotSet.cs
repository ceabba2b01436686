internal sealed class SlotSet
{
}
