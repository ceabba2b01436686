using UnityEngine;

namespace Simulation.Hardware.Movement.TankTracks
{
	internal class TankTrackAudioManagerComponentImplementor : MonoBehaviour
	{
		private int _machineId;

		private GameObject _audioObj;

		private TankTrackComponentImplementor[] _tracks;

		public int machineId
		{
			get { return _machineId; }
		}

		public GameObject audioGO
		{
			get { return _audioObj; }
		}

		public TankTrackComponentImplementor[] tracks
		{
			get { return _tracks; }
		}

		public void Initialise(int machineId, GameObject machineObject)
		{
			_machineId = machineId;
			MachineCenter center = machineObject.GetComponentInChildren<MachineCenter>();
			_audioObj = center != null ? center.gameObject : machineObject;
			_tracks = machineObject.GetComponentsInChildren<TankTrackComponentImplementor>();
		}
	}
}
