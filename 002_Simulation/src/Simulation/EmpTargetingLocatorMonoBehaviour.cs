using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	internal sealed class EmpTargetingLocatorMonoBehaviour : MonoBehaviour, IEmpLocatorCoutdownComponent, IEmpLocatorObjectComponent, IEmpLocatorTransformComponent, IEmpLocatorRangeComponent, IEmpLocatorOwnerComponent, IEmpLocatorEffectsComponent, IEmpStunDurationComponent, IEmpStunActivationComponent
	{
		public float countdownSeconds;
		public float rangeMeters;
		public float stunDurationSeconds;
		public GameObject stunMainAllyPrefab;
		public GameObject stunMainEnemyPrefab;
		public GameObject machineStunAllyPrefab;
		public GameObject machineStunEnemyPrefab;
		public GameObject machineRecoverAllyPrefab;
		public GameObject machineRecoverEnemyPrefab;
		public GameObject crackDecalAlly;
		public GameObject crackDecalEnemy;
		public GameObject glowFloorAllyPrefab;
		public GameObject glowFloorEnemyPrefab;

		Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData> _playGlowFloorEffect;
		Dispatcher<IEmpStunActivationComponent, int> _activateEmpStun;

		public float countdown { get { return countdownSeconds; } }
		public float countdownTimer { get; set; }
		public GameObject empLocatorObject { get { return gameObject; } }
		public Transform empLocatorTransform { get { return transform; } }
		public float range { get { return rangeMeters; } }
		public float stunDuration { get { return stunDurationSeconds; } }

		public int ownerId { get; set; }
		public int ownerMachineId { get; set; }
		public bool isOnMyTeam { get; set; }

		public GameObject stunMainEffectAllyPrefab { get { return stunMainAllyPrefab; } }
		public GameObject stunMainEffectEnemyPrefab { get { return stunMainEnemyPrefab; } }
		public GameObject machineStunEffectAllyPrefab { get { return machineStunAllyPrefab; } }
		public GameObject machineStunEffectEnemyPrefab { get { return machineStunEnemyPrefab; } }
		public GameObject machineRecoverEffectAllyPrefab { get { return machineRecoverAllyPrefab; } }
		public GameObject machineRecoverEffectEnemyPrefab { get { return machineRecoverEnemyPrefab; } }
		public GameObject crackDecalAllyPrefab { get { return crackDecalAlly; } }
		public GameObject crackDecalEnemyPrefab { get { return crackDecalEnemy; } }
		public GameObject glowFloorEffectAllyPrefab { get { return glowFloorAllyPrefab; } }
		public GameObject glowFloorEffectEnemyPrefab { get { return glowFloorEnemyPrefab; } }

		public Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData> playGlowFloorEffect { get { return _playGlowFloorEffect; } }
		public Dispatcher<IEmpStunActivationComponent, int> activateEmpStun { get { return _activateEmpStun; } }

		void Awake()
		{
			_playGlowFloorEffect = new Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData>(this);
			_activateEmpStun = new Dispatcher<IEmpStunActivationComponent, int>(this);
		}

		void OnEnable()
		{
			countdownTimer = countdownSeconds;
		}
	}
}
