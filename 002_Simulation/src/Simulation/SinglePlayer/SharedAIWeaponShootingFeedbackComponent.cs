/*
 * Lets tree tasks share an AIWeaponShootingFeedbackComponent through a Behavior Designer variable;
 * assigning a plain component implicitly creates a new wrapper holding it.
 */
using System;
using BehaviorDesigner.Runtime;
using Simulation.Hardware.Weapons;


namespace Simulation.SinglePlayer
{
    [Serializable]
    public class SharedAIWeaponShootingFeedbackComponent : SharedVariable<AIWeaponShootingFeedbackComponent>
    {
        public static implicit operator SharedAIWeaponShootingFeedbackComponent(AIWeaponShootingFeedbackComponent value)
        {
            return new SharedAIWeaponShootingFeedbackComponent { Value = value };
        }
    }
}
