/*
 * On Start, passes the arrow object and the maximum warning count to the injected presenter, so
 * injection must happen before Start.
 */
using UnityEngine;
using Svelto.IoC;

namespace Simulation
{
	internal class LockedOnEffectData : MonoBehaviour
	{
		public GameObject lockedOnArrows;
		public int MaximumLockWarnings;

		[Inject]
		internal LockedEffectPresenter lockedEffectPresenter { private get; set; }

		void Start()
		{
			lockedEffectPresenter.Initialize(lockedOnArrows, MaximumLockWarnings);
		}
	}
}
