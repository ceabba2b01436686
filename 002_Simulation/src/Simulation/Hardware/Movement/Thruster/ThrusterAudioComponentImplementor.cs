/*
 * Holds thruster sound data for six levels and hands it out through interface getters: play, loop
 * and stop event names, per-level playback state arrays, ramp-up and fade times set in the
 * inspector, and a countdown value. Awake creates the disable dispatcher, Initialise stores the
 * machine id, and Start fills the names and marks the component ready. From then on each OnDisable
 * dispatches the machine id, so listeners learn the thruster went off; a disable before Start
 * sends nothing.
 */
using UnityEngine;

namespace Simulation.Hardware.Movement.Thruster
{
	public class ThrusterAudioComponentImplementor : MonoBehaviour, CountdownTimer, SoundEventSet, SoundPlaybackState, SoundFadeSettings, IntEventSender
	{
		/// <summary>
		/// Matches the literal 6 used to size every array below, so levels are indexed 0 to 5.
		/// </summary>
		private const int TOTAL_LEVELS = 6;

		public float totalRampUpTime;

		public float totalFadeTime;

		private bool _initialised;

		private int _machineId;

		private float _timeToUpdate;

		private Svelto.ECS.Legacy.Dispatcher<IntEventSender, int> _objectDisabled;

		private string[] _playSound = new string[6];

		private string[] _loopSound = new string[6];

		private string[] _stopSound = new string[6];

		private bool[] _lastJetState = new bool[6];

		private bool[] _isJetLevelPlaying = new bool[6];

		private float[] _playStopTimePerLevel = new float[6];

		private float[] _lastRamp = new float[6];

		float CountdownTimer.GetTime()
		{
			return _timeToUpdate;
		}

		void CountdownTimer.SetTime(float timeToUpdate)
		{
			_timeToUpdate = timeToUpdate;
		}

		/// <summary>
		/// Returns the array itself, so callers see the names filled in Start, and only nulls
		/// before Start runs.
		/// </summary>
		string[] SoundEventSet.GetNamesA()
		{
			return _playSound;
		}

		string[] SoundEventSet.GetNamesB()
		{
			return _loopSound;
		}

		string[] SoundEventSet.GetNamesC()
		{
			return _stopSound;
		}

		/// <summary>
		/// Each state getter returns the live array, so writes made by callers persist here between
		/// frames.
		/// </summary>
		bool[] SoundPlaybackState.GetLastJetState()
		{
			return _lastJetState;
		}

		bool[] SoundPlaybackState.GetIsJetLevelPlaying()
		{
			return _isJetLevelPlaying;
		}

		float[] SoundPlaybackState.GetPlayStopTimePerLevel()
		{
			return _playStopTimePerLevel;
		}

		float[] SoundPlaybackState.GetLastRamp()
		{
			return _lastRamp;
		}

		float SoundFadeSettings.GetTotalRampUpTime()
		{
			return totalRampUpTime;
		}

		float SoundFadeSettings.GetTotalFadeTime()
		{
			return totalFadeTime;
		}

		Svelto.ECS.Legacy.Dispatcher<IntEventSender, int> IntEventSender.GetDispatcher()
		{
			return _objectDisabled;
		}

		private void Awake()
		{
			// Created here with this component as sender, so GetDispatcher returns null until
			// Awake has run.
			_objectDisabled = new Svelto.ECS.Legacy.Dispatcher<IntEventSender, int>(this);
		}

		private void Start()
		{
			SetAudioNames();
			_initialised = true;
		}

		private void OnDisable()
		{
			if (_initialised)
			{
				// Sends 0 if Initialise was never called.
				_objectDisabled.Dispatch(ref _machineId);
			}
		}

		public void Initialise(int machineId)
		{
			_machineId = machineId;
		}

		private void SetAudioNames()
		{
			_playSound[0] = ObfuscatedStrings.GetString(1517136127);
			_loopSound[0] = ObfuscatedStrings.GetString(1517136085);
			_stopSound[0] = ObfuscatedStrings.GetString(1517136050);
			_playSound[1] = ObfuscatedStrings.GetString(1517136014);
			_loopSound[1] = ObfuscatedStrings.GetString(1517135972);
			_stopSound[1] = ObfuscatedStrings.GetString(1517135937);
			_playSound[2] = ObfuscatedStrings.GetString(1517135901);
			_loopSound[2] = ObfuscatedStrings.GetString(1517136891);
			_stopSound[2] = ObfuscatedStrings.GetString(1517136848);
			_playSound[3] = ObfuscatedStrings.GetString(1517136812);
			_loopSound[3] = ObfuscatedStrings.GetString(1517136778);
			_stopSound[3] = ObfuscatedStrings.GetString(1517136743);
			_playSound[4] = ObfuscatedStrings.GetString(1517136707);
			_loopSound[4] = ObfuscatedStrings.GetString(1517136665);
			_stopSound[4] = ObfuscatedStrings.GetString(1517136630);
			_playSound[5] = ObfuscatedStrings.GetString(1517136594);
			_loopSound[5] = ObfuscatedStrings.GetString(1517136552);
			_stopSound[5] = ObfuscatedStrings.GetString(1517136517);
		}
	}
}
