/*
 * Maps an integer id to a ring buffer of rigidbody snapshots. Adding an existing id throws,
 * getting an unknown id throws, and removing an unknown id does nothing.
 */
using System.Collections.Generic;

    sealed class CallbackRegistry
    {
        public void AddCallback(int id, ObjectRingBuffer<RigidbodySnapshots> buffer)
        {
            _callbacks.Add(id, buffer);
        }

        public void RemoveCallback(int id)
        {
            _callbacks.Remove(id);
        }

        public ObjectRingBuffer<RigidbodySnapshots> GetCallback(int id)
        {
            return _callbacks[id];
        }

        Dictionary<int, ObjectRingBuffer<RigidbodySnapshots>> _callbacks = new Dictionary<int, ObjectRingBuffer<RigidbodySnapshots>>();
    }
