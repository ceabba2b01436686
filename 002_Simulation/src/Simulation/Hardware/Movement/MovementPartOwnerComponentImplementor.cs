/*
 * Stores which machine owns a movement part and whether the part is owned by me or by an AI, and
 * reads these back through IMovementOwner. All three values stay zero or false until SetOwner is
 * called, which overwrites them together.
 */
using UnityEngine;

namespace Simulation.Hardware.Movement
{
    class MovementPartOwnerComponentImplementor : MonoBehaviour, IMovementOwner
    {
        int IMovementOwner.GetMachineId()
        {
            return _machineId;
        }

        bool IMovementOwner.IsOwnedByMe()
        {
            return _ownedByMe;
        }

        bool IMovementOwner.IsOwnedByAi()
        {
            return _ownedByAi;
        }

        public void SetOwner(int machineId, bool ownedByMe, bool ownedByAi)
        {
            _machineId = machineId;
            _ownedByMe = ownedByMe;
            _ownedByAi = ownedByAi;
        }

        int _machineId;

        bool _ownedByMe;

        bool _ownedByAi;
    }
}
