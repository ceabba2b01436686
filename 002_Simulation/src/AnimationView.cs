using Svelto.ECS;

internal interface AnimationView
{
    DispatcherOnChange<bool> stackableHit { get; }
    float buffStackExpireTime { get; }
    int buffMaxStacks { get; }
    float buffDamagePerStack { get; }
    int currentStackIndex { get; set; }
}
