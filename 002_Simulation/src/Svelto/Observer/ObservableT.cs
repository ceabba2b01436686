namespace Svelto.Observer
{
	public class Observable<DispatchType>
	{
		public event ObserverAction<DispatchType> Notify;

		public void Dispatch(ref DispatchType parameter)
		{
			if (Notify != null)
				Notify(ref parameter);
		}
	}
}
