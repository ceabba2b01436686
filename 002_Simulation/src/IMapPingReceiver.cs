/*
 * Component contract that shows a ping for a given MapPingComponent and PingType.
 */
using Svelto.ES.Legacy;
using Simulation;

interface IMapPingReceiver : IComponent
{
        void ShowPing(MapPingComponent p0, PingType p1);
}
