using Svelto.ECS.Legacy;

internal interface cfk
{
	Dispatcher<cfk, int> GetActiveTargetDispatcher();
}
