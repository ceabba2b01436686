using System;
using System.Collections.Generic;
using Mothership.Inventory;

namespace Mothership
{
	internal sealed class CubeSelectionPresenter
	{
		private readonly Dictionary<ScreenType, CubeSelector> _selectors = new Dictionary<ScreenType, CubeSelector>();

		private Action<object> _onChanged = delegate
		{
		};

		internal void SetCubeSelector(ScreenType screenType, CubeSelector selector)
		{
			_selectors[screenType] = selector;
		}

		internal CubeSelector GetCubeSelector(ScreenType screenType)
		{
			CubeSelector selector;
			_selectors.TryGetValue(screenType, out selector);
			return selector;
		}

		public void AddChangedListener(Action<object> listener)
		{
			_onChanged = (Action<object>)Delegate.Combine(_onChanged, listener);
		}

		public void FireChanged(object message)
		{
			_onChanged(message);
		}
	}
}
