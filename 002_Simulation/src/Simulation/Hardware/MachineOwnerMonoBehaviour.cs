using UnityEngine;

namespace Simulation.Hardware
{
    internal sealed class MachineOwnerMonoBehaviour : MonoBehaviour, MovementData
    {
        bool _ownedByMe;
        bool _ownedByAi;
        int _ownerId = -1;
        int _machineId = -1;
        bool _isLocal;

        public bool ownedByMe { get { return _ownedByMe; } set { _ownedByMe = value; } }
        public bool ownedByAi { get { return _ownedByAi; } }
        public int ownerId { get { return _ownerId; } set { _ownerId = value; } }
        public int machineId { get { return _machineId; } }
        public bool isLocal { get { return _isLocal; } }

        public void SetOwnedByMe(bool value)
        {
            _ownedByMe = value;
        }

        public void SetOwnedByAi(bool value)
        {
            _ownedByAi = value;
        }

        public void SetOwner(int ownerId, int machineId, bool isLocal)
        {
            _ownerId = ownerId;
            _machineId = machineId;
            _isLocal = isLocal;
        }
    }
}
