using System.Collections.Generic;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Tesla
{
    class TeslaRamMonoBehaviour : MonoBehaviour
    {
        public void OnCollisionEnterEvent(ref Collision col)
        {
            AddContact(col.collider);
        }

        public void OnCollisionExitEvent(ref Collision col)
        {
            _contacts.Remove(col.collider);
        }

        public void OnTriggerEnterEvent(ref Collider col)
        {
            AddContact(col);
        }

        public void OnTriggerExitEvent(ref Collider col)
        {
            _contacts.Remove(col);
        }

        void AddContact(Collider col)
        {
            if (col != null && !_contacts.Contains(col))
            {
                _contacts.Add(col);
            }
        }

        readonly List<Collider> _contacts = new List<Collider>();
    }
}
