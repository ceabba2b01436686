using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class TutorialBayService : IComponent
{
    [Inject]
    internal ProfileStore GarageSlots { private get; set; }

    public void RestoreBay()
    {
        GarageSlots.LoadSlotData();
    }
}
