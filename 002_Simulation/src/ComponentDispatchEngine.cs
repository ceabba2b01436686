/*
 * Engine that connects IEditingHandler components to a fixed set of input handlers given at
 * construction. Each editing handler that is added or removed is passed to every input handler,
 * which can subscribe or unsubscribe it. Each tick, while the shared visibility state is enabled,
 * every input handler is asked to poll the mouse once.
 */
using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ComponentDispatchEngine : IEngine, ITickable
{
    public ComponentDispatchEngine(VisibilityState state,  params IInputHandler2[] componentsMappings)
    {
        m_state = state;
        m_componentsMappings = new List<IInputHandler2> ();
        m_componentsMappings.AddRange (componentsMappings);

    }

    public Type[] AcceptedComponents()
    {
        return new Type[] {typeof(IEditingHandler)};
    }

    public void Add(IComponent component)
    {
        // Components that are not IEditingHandler are ignored here and in Remove.
        if (component is IEditingHandler) {
            for (int i = 0; i < m_componentsMappings.Count; ++i) {
                var comp = m_componentsMappings [i];
                comp.AddComponent(component as IEditingHandler);
            }
        }
    }

    public void Remove(IComponent component)
    {
        if (component is IEditingHandler) {
            for (int i = 0; i < m_componentsMappings.Count; ++i) {
                var comp = m_componentsMappings [i];
                comp.RemoveComponent(component as IEditingHandler);
            }
        }
    }

    public void Tick(float deltaSec)
    {
        // While the state is disabled no input is polled at all, so listeners get no events.
        if (m_state.IsEnabled == false)
            return;

        for (int i = 0; i < m_componentsMappings.Count; ++i) {
            var comp = m_componentsMappings [i];
            comp.ProcessMouseInput();
        }
    }

    readonly VisibilityState m_state;

    List<IInputHandler2> m_componentsMappings;
}
