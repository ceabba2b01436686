/*
 * Finds and keeps the GameObject that carries the MachineCenter component under a given machine,
 * and exposes it as the audio anchor through audioGO.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Simulation.Hardware.Movement
{
    internal class AudioGameObjectComponentImplementor : MonoBehaviour, IAudioGameObjectComponent
    {
        GameObject _audioObj;

        public AudioGameObjectComponentImplementor()
        {

        }

        public GameObject audioGO
        {
            get { return _audioObj;}
        }

        public void Initialise(GameObject go)
        {
            // Searches go and its children. If no MachineCenter is found, the null result makes
            // the .gameObject access throw, and audioGO stays null until this succeeds.
            _audioObj = (go.GetComponentInChildren<MachineCenter>(true)).gameObject;
        }
    }
}
