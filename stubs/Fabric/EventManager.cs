// Stand-in for Fabric's EventManager.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public class EventManager
    {
        private static EventManager _instance;

        private readonly List<PostedEvent> _log = new List<PostedEvent>();
        private readonly Dictionary<string, float> _eventLengths = new Dictionary<string, float>();
        private readonly Dictionary<string, float> _playingSince = new Dictionary<string, float>();
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public static EventManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventManager();
                }
                return _instance;
            }
        }

        public IReadOnlyList<PostedEvent> PostedEvents
        {
            get { return _log; }
        }

        public bool PostEvent(string eventName)
        {
            return PostEvent(eventName, EventAction.PlaySound, null, null);
        }

        public bool PostEvent(string eventName, GameObject parentGameObject)
        {
            return PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
        }

        public bool PostEvent(string eventName, EventAction eventAction)
        {
            return PostEvent(eventName, eventAction, null, null);
        }

        public bool PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
        {
            return PostEvent(eventName, eventAction, null, parentGameObject);
        }

        public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            if (eventName == null)
            {
                return false;
            }
            float now = Time.time;
            _log.Add(new PostedEvent(eventName, eventAction, parameter, parentGameObject, now));
            string key = Key(eventName, parentGameObject);
            switch (eventAction)
            {
                case EventAction.PlaySound:
                case EventAction.PlayEvent:
                case EventAction.PlayAudio:
                case EventAction.FadeInSound:
                    _playingSince[key] = now;
                    break;
                case EventAction.StopSound:
                case EventAction.StopEvent:
                case EventAction.FadeOutSound:
                    _playingSince.Remove(key);
                    break;
            }
            return true;
        }

        public bool SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
        {
            if (eventName == null || parameterName == null)
            {
                return false;
            }
            _parameters[Key(eventName, parentGameObject) + "/" + parameterName] = value;
            return true;
        }

        public float GetParameter(string eventName, string parameterName, GameObject parentGameObject)
        {
            float value;
            _parameters.TryGetValue(Key(eventName, parentGameObject) + "/" + parameterName, out value);
            return value;
        }

        public void SetEventLength(string eventName, float seconds)
        {
            _eventLengths[eventName] = seconds;
        }

        public bool IsEventActive(string eventName, GameObject parentGameObject)
        {
            if (eventName == null)
            {
                return false;
            }
            float now = Time.time;
            float length;
            _eventLengths.TryGetValue(eventName, out length);
            foreach (KeyValuePair<string, float> playing in _playingSince)
            {
                bool sameEvent = parentGameObject == null ? playing.Key.StartsWith(eventName + "@") : playing.Key == Key(eventName, parentGameObject);
                if (sameEvent && now - playing.Value < length)
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearLog()
        {
            _log.Clear();
        }

        private static string Key(string eventName, GameObject parentGameObject)
        {
            return eventName + "@" + (parentGameObject == null ? 0 : parentGameObject.GetInstanceID());
        }
    }
}
