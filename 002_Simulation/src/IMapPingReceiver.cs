/*
 * Component contract that shows a ping for a given MapPingBehaviour and PingType.
 */
using Svelto.ES.Legacy;
using Simulation;

interface IMapPingReceiver : IComponent
{
        void ShowPing(MapPingBehaviour p0, PingType p1);
}
