using System.Collections.Generic;

namespace Simulation
{
	internal sealed class OverclockLevelPresenter2
	{
		readonly List<OverclockLevelView> _views = new List<OverclockLevelView>();

		public void RegisterView(OverclockLevelView view)
		{
			if (!_views.Contains(view))
				_views.Add(view);
		}

		public void UnregisterView(OverclockLevelView view)
		{
			_views.Remove(view);
		}
	}
}
