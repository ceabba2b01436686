/*
 * Exposes a dispatcher carrying the sender and an int.
 */
using Svelto.ECS.Legacy;

internal interface IntEventSender
{
    Dispatcher<IntEventSender, int> GetDispatcher();
}
