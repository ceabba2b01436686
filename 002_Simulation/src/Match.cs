/*
 * Declares how a player entity is built, and a component that passes character input on to
 * listeners. The descriptor gives the ECS base class a fixed set of node builders together with
 * its constructor arguments. The input component keeps a multicast delegate, which
 * HandleCharacterInput invokes.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ECS;

sealed class PlayerEntityDescriptor : EntityDescriptor
{
    /// <summary>
    /// Static, so every descriptor instance shares this one array.
    /// </summary>
    static readonly INodeBuilder[] _nodes =
    {
        new NodeBuilder<ActorViewNode>(),
        new NodeBuilder<CharacterNode>(),
        new NodeBuilder<WeaponSpinNode>(),
        new NodeBuilder<ComponentNode6>(),
        new NodeBuilder<WeaponShellNode>(),
        new NodeBuilder<WeaponSpinNode2>(),
        new NodeBuilder<EmptyOperationRequest>(),
        new NodeBuilder<PlayerEntityNode2>(),
        new NodeBuilder<WeaponNode5>(),
        new NodeBuilder<ComponentNode3>(),
        new NodeBuilder<ActorNode>(),
        new NodeBuilder<EntityNode2>(),
        new NodeBuilder<ComponentNode4>(),
        new NodeBuilder<ShieldEmitterNode>(),
        new NodeBuilder<VehicleNode6>(),
        new NodeBuilder<ShieldNode2>(),
        new NodeBuilder<TargetingNode>(),
        new NodeBuilder<MechanicalNode>(),
        new NodeBuilder<SpawnNode2>(),
        new NodeBuilder<ShieldGeneratorNode>(),
        new NodeBuilder<ChatNode>(),
        new NodeBuilder<VisibilityNode>(),
        new NodeBuilder<LifetimeNode>(),
        new NodeBuilder<SpinConfigNode>()
    };

    public PlayerEntityDescriptor(params object[] args) : base(_nodes, args) {}
}

sealed class CharacterInputComponent : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler, StatusSource
{
    private Action<CharacterInputArgs> _handleCharacterInput;

    /// <summary>
    /// Synchronized locks on the instance, so listeners added or removed from different threads are
    /// not lost.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddInputListener(Action<CharacterInputArgs> handler)
    {
        _handleCharacterInput += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveInputListener(Action<CharacterInputArgs> handler)
    {
        _handleCharacterInput -= handler;
    }

    public void HandleCharacterInput(CharacterInputArgs input)
    {
        // Listeners run in the order they were added. Delegates are immutable, so a listener added
        // during an invocation is first called on the next input.
        _handleCharacterInput.Invoke(input);
    }
}
