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

		void OnObservableDispatched(ref DispatchType parameter)
		{
			if (_actions != null)
				_actions(ref parameter);
		}

		ObserverAction<DispatchType> _actions;
	}
}
