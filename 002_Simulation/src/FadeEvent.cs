/*
 * Supplies title, description, hint, footer and caption strings, plus seven dispatchers: six are
 * typed with an int for numbered slots one through six, and one is typed with a FadeContext for
 * item changes.
 */
using UnityEngine.Networking;
using Svelto.ECS;
using Svelto.ECS.Legacy;

internal interface FadeEvent
{
    string GetTitle();
    string GetDescription();
    string GetHint();
    string GetFooter();
    string GetCaption();
    Dispatcher<FadeEvent, int> OnSlot1Changed();
    Dispatcher<FadeEvent, int> OnSlot2Changed();
    Dispatcher<FadeEvent, int> OnSlot3Changed();
    Dispatcher<FadeEvent, int> OnSlot4Changed();
    Dispatcher<FadeEvent, int> OnSlot5Changed();
    Dispatcher<FadeEvent, int> OnSlot6Changed();
    Dispatcher<FadeEvent, FadeContext> OnItemChanged();

    string GetEventName();
    string GetParameterName();
    string GetAltEventName();
    string GetStartEventName();
    string GetTriggerEventName();
    Dispatcher<FadeEvent, int> GetTriggerDispatcher();
    Dispatcher<FadeEvent, int> GetStartDispatcher();
    Dispatcher<FadeEvent, int> GetPlayAltDispatcher();
    Dispatcher<FadeEvent, int> GetPlayDispatcher();
    Dispatcher<FadeEvent, int> GetStopAltDispatcher();
    Dispatcher<FadeEvent, int> GetStopDispatcher();
    Dispatcher<FadeEvent, FadeContext> GetParameterDispatcher();
    Dispatcher<FadeEvent, int> GetFadeInStartedEvent();
    Dispatcher<FadeEvent, int> GetFadeOutStartedEvent();
    Dispatcher<FadeEvent, int> GetHighlightStartedEvent();
    Dispatcher<FadeEvent, int> GetHighlightCompletedEvent();
    Dispatcher<FadeEvent, FadeContext> GetHighlightProgressEvent();
    Dispatcher<FadeEvent, int> GetHoldStartedEvent();
    Dispatcher<FadeEvent, int> GetHideStartedEvent();
}
