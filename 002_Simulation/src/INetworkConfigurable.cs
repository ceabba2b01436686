/*
 * Takes machine and chat broadcast ids, a server flag and a NetworkConfig, and also resets state.
 */
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.Common;

interface INetworkConfigurable
{
        void Configure(int machineId, int chatBroadcastId, bool IsServer, NetworkConfig netConfig);
        void ResetState();
}
