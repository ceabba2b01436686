// Stand-in for Fabric's record of a posted event.
using UnityEngine;

namespace Fabric
{
    public sealed class PostedEvent
    {
        public PostedEvent(string eventName, EventAction action, object parameter, GameObject target, float time)
        {
            EventName = eventName;
            Action = action;
            Parameter = parameter;
            Target = target;
            Time = time;
        }

        public string EventName { get; private set; }
        public EventAction Action { get; private set; }
        public object Parameter { get; private set; }
        public GameObject Target { get; private set; }
        public float Time { get; private set; }
    }
}
