using Mothership.Inventory;
using Svelto.IoC;

namespace Mothership.GUI.Garage.Library
{
	internal sealed class LibraryScreenController
	{
		private CubeSelector _shownSelector;

		[Inject]
		internal CubeSelectionPresenter presenter { private get; set; }

		public void Show(ScreenType screenType)
		{
			Hide();
			_shownSelector = presenter.GetCubeSelector(screenType);
			if (_shownSelector != null)
			{
				_shownSelector.Show();
			}
		}

		public void Hide()
		{
			if (_shownSelector != null)
			{
				_shownSelector.Hide();
				_shownSelector = null;
			}
		}

		public bool IsShown()
		{
			return _shownSelector != null && _shownSelector.IsActive();
		}
	}
}
