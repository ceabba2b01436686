/*
 * Shared variable holding an AIWeaponRaycast, with an implicit conversion that wraps a value in a
 * new instance.
 */
using BehaviorDesigner.Runtime;

[System.Serializable]
public class SharedAIWeaponRaycast : SharedVariable<AIWeaponRaycast>
{
    public static implicit operator SharedAIWeaponRaycast(AIWeaponRaycast value)
    {
        return new SharedAIWeaponRaycast { Value = value };
    }
}
