using Svelto.ECS.Legacy;

internal interface cpx
{
	Dispatcher<LoadoutState, int> GetLoadoutChangedDispatcher();
}
