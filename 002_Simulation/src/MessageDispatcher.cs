/*
 * Routes command contexts to handlers keyed by runtime type: a registrar fills the table, then
 * Dispatch runs the matching handler, if any, and the completion callback.
 */
using System;

internal sealed class MessageDispatcher
{
    public MessageDispatcher()
    {
    }

    System.Collections.Generic.Dictionary<Type, Action<PlayMakerCommandContext>> m_handleSequenceSteps =
        new System.Collections.Generic.Dictionary<Type, Action<PlayMakerCommandContext>>();

   public void Subscribe(ITutorialNodeRegistrar a_messageSystemSequence)
    {
        a_messageSystemSequence.RegisterNodes(
            (Action<PlayMakerCommandContext> handler, Type nodeType) =>
            {
                // A later registration for the same type replaces the earlier handler.
                m_handleSequenceSteps[nodeType] = handler;
            }
        );
    }

    public void Dispatch(Action a_onSequenceCompletedCallback, PlayMakerCommandContext a_sequenceData)
    {
        // Lookup uses the exact runtime type, so a subclass of a registered type finds no handler.
        Type guiNodeType = a_sequenceData.GetType();
        if (m_handleSequenceSteps.ContainsKey(guiNodeType) == true)
        {
            m_handleSequenceSteps[guiNodeType].Invoke(a_sequenceData);
        }
        
        // Runs even when no handler matched, so a sequence still advances past unknown step types.
        a_onSequenceCompletedCallback();
    }
}
