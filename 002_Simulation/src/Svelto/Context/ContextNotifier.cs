using System;
using System.Collections.Generic;

namespace Svelto.Context
{
	public class ContextNotifier : IContextNotifer
	{
		public void AddFrameworkInitializationListener(IWaitForFrameworkInitialization listener)
		{
			if (_initialized)
				listener.OnFrameworkInitialized();
			else if (_initializationListeners.Contains(listener) == false)
				_initializationListeners.Add(listener);
		}

		public void AddFrameworkDestructionListener(IWaitForFrameworkDestruction listener)
		{
			if (_destructionListeners.Contains(listener) == false)
				_destructionListeners.Add(listener);
		}

		public void NotifyFrameworkInitialized()
		{
			_initialized = true;

			for (int i = 0; i < _initializationListeners.Count; i++)
				_initializationListeners[i].OnFrameworkInitialized();

			_initializationListeners.Clear();
		}

		public void NotifyFrameworkDeinitialized()
		{
			for (int i = _destructionListeners.Count - 1; i >= 0; i--)
			{
				try
				{
					_destructionListeners[i].OnFrameworkDestroyed();
				}
				catch (Exception e)
				{
					Utility.Console.LogException(e);
				}
			}

			_destructionListeners.Clear();
		}

		bool _initialized;

		readonly List<IWaitForFrameworkInitialization> _initializationListeners = new List<IWaitForFrameworkInitialization>();
		readonly List<IWaitForFrameworkDestruction> _destructionListeners = new List<IWaitForFrameworkDestruction>();
	}
}
