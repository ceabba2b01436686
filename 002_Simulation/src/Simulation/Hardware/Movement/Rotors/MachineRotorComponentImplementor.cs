using UnityEngine;

namespace Simulation.Hardware.Movement.Rotors
{
	internal class MachineRotorComponentImplementor : MonoBehaviour, DriveData, OwnerComponent, InputComponent4, AudioComponent3, StunStateComponent, ControlState, atm, HealthComponent3
	{
		[SerializeField]
		private float _powerChangeRate = 1f;

		[SerializeField]
		private float _maxVelocity;

		private Rigidbody _rb;

		private CubeVisual _inputWrapper;

		private string _playingAudio = string.Empty;

		public Rigidbody rb { get { return _rb; } }

		public CubeVisual inputWrapper { get { return _inputWrapper; } }

		public bool inputRise { get; set; }
		public bool inputLower { get; set; }
		public bool inputRight { get; set; }
		public bool inputLeft { get; set; }
		public bool inputForward { get; set; }
		public bool inputBack { get; set; }
		public bool inputLegacyStrafeLeft { get; set; }
		public bool inputLegacyStrafeRight { get; set; }

		public float power { get; set; }
		public float currentPower { get; set; }
		public float powerChangeRate { get { return _powerChangeRate; } }

		public bool lifting { get; set; }
		public bool lowering { get; set; }

		public string playingAudio
		{
			get { return _playingAudio; }
			set { _playingAudio = value ?? string.Empty; }
		}

		public int audioLevel { get; set; }

		public Rigidbody GetRigidbody()
		{
			return _rb;
		}

		public float GetMaxVelocity()
		{
			return _maxVelocity;
		}

		public void Initialise(Rigidbody rigidbody, CubeVisual inputWrapper)
		{
			_rb = rigidbody;
			_inputWrapper = inputWrapper;
		}
	}
}
