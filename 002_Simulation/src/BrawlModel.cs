using System;

internal interface BrawlModel : IDisposable
{
	void AddChanged(Action a);

	void AddCompleted(Action a);

	void Subscribe<TListener>(Action a, Action<Exception> b = null) where TListener : IClanEventHandler;

	void Subscribe<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>;

	void Subscribe<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>;

	void __n5b7942be64cd12573f84105d<TListener>(Action a, Action<Exception> b = null) where TListener : IClanEventHandler
	{
		Subscribe<TListener>(a, b);
	}

	void __n5b7942be64cd12573f84105d<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void __n5b7942be64cd12573f84105d<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>
	{
		Subscribe<TListener, TData1, TData2>(a, b);
	}

	void ListenTo<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void ListenTo<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>
	{
		Subscribe<TListener, TData1, TData2>(a, b);
	}

	void AddObserver<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void RequestData<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void Request<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void RegisterForChangesAndNotify<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>
	{
		Subscribe<TListener, TData>(a, b);
	}

	void RegisterForChangesAndNotify<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>
	{
		Subscribe<TListener, TData1, TData2>(a, b);
	}

	void Listen<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>
	{
		Subscribe<TListener, TData1, TData2>(a, b);
	}
}
