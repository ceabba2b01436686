using Svelto.IoC;

internal sealed class GarageSessionService
{
	[Inject]
	internal GarageSlotsLogic slotsLogic { private get; set; }

	public void RegisterController(GarageController controller)
	{
		slotsLogic.SetGarageController(controller);
	}
}
