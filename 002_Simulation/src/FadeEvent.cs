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

    string GetEventName() { return GetTitle(); }
    string GetParameterName() { return GetDescription(); }
    string GetAltEventName() { return GetHint(); }
    string GetStartEventName() { return GetFooter(); }
    string GetTriggerEventName() { return GetCaption(); }
    Dispatcher<FadeEvent, int> GetTriggerDispatcher() { return OnSlot1Changed(); }
    Dispatcher<FadeEvent, int> GetStartDispatcher() { return OnSlot2Changed(); }
    Dispatcher<FadeEvent, int> GetPlayAltDispatcher() { return OnSlot3Changed(); }
    Dispatcher<FadeEvent, int> GetPlayDispatcher() { return OnSlot4Changed(); }
    Dispatcher<FadeEvent, int> GetStopAltDispatcher() { return OnSlot5Changed(); }
    Dispatcher<FadeEvent, int> GetStopDispatcher() { return OnSlot6Changed(); }
    Dispatcher<FadeEvent, FadeContext> GetParameterDispatcher() { return OnItemChanged(); }
    Dispatcher<FadeEvent, int> GetFadeInStartedEvent() { return GetPlayAltDispatcher(); }
    Dispatcher<FadeEvent, int> GetFadeOutStartedEvent() { return GetStopAltDispatcher(); }
    Dispatcher<FadeEvent, int> GetHighlightStartedEvent() { return GetPlayDispatcher(); }
    Dispatcher<FadeEvent, int> GetHighlightCompletedEvent() { return GetStopDispatcher(); }
    Dispatcher<FadeEvent, FadeContext> GetHighlightProgressEvent() { return GetParameterDispatcher(); }
    Dispatcher<FadeEvent, int> GetHoldStartedEvent() { return GetStartDispatcher(); }
    Dispatcher<FadeEvent, int> GetHideStartedEvent() { return GetTriggerDispatcher(); }
}
