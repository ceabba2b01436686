using System;

namespace Svelto.Observer.IntraNamespace
{
	public class Observer<DispatchType>
	{
		protected Observer(Observable<DispatchType> observable)
		{
			observable.Notify += OnObservableDispatched;
		}

		public void AddAction(ObserverAction<DispatchType> action)
		{
			_actions += action;
		}

		public void RemoveAction(ObserverAction<DispatchType> action)
		{
			_actions -= action;
		}

		public void AddAction<T>(ObserverAction<T> action) where T : DispatchType
		{
			_actions += (ObserverAction<DispatchType>)(Delegate)action;
		}

		public void RemoveAction<T>(ObserverAction<T> action) where T : DispatchType
		{
			_actions -= (ObserverAction<DispatchType>)(Delegate)action;
		}

		void OnObservableDispatched(ref DispatchType parameter)
		{
			if (_actions != null)
				_actions(ref parameter);
		}

		ObserverAction<DispatchType> _actions;
	}
}
