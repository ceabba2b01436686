using System;

namespace Svelto.Observer
{
	public class Observer
	{
		protected Observer(Observable observable)
		{
			observable.Notify += OnObservableDispatched;
		}

		public void AddAction(Action action)
		{
			_actions += action;
		}

		public void RemoveAction(Action action)
		{
			_actions -= action;
		}

		void OnObservableDispatched()
		{
			if (_actions != null)
				_actions();
		}

		Action _actions;
	}
}
