/*
 * Shared tree variable holding a Vector3 array; the implicit conversion builds a new instance
 * around it.
 */
using System;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Simulation.SinglePlayer.BehaviorTree
{
    [Serializable]
    public class SharedPointArray : SharedVariable<Vector3[]>
    {
        public static implicit operator SharedPointArray(Vector3[] value)
        {
            return new SharedPointArray { Value = value };
        }
    }
}
