using UnityEngine;

namespace Simulation
{
	internal sealed class LockedEffectPresenter
	{
		GameObject _lockedOnArrows;
		int _maximumLockWarnings;

		public void Initialize(GameObject lockedOnArrows, int maximumLockWarnings)
		{
			_lockedOnArrows = lockedOnArrows;
			_maximumLockWarnings = maximumLockWarnings;
		}
	}
}
