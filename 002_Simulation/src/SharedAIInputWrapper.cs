/*
 * Shared variable holding an AIInputWrapper, with an implicit conversion that wraps a value in a
 * new instance.
 */
using BehaviorDesigner.Runtime;

[System.Serializable]
public class SharedAIInputWrapper : SharedVariable<AIInputWrapper>
{
    public static implicit operator SharedAIInputWrapper(AIInputWrapper value)
    {
        return new SharedAIInputWrapper { Value = value };
    }
}
