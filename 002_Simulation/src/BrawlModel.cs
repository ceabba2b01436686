using System;

internal interface BrawlModel : IDisposable
{
	void AddChanged(Action a);

	void AddCompleted(Action a);

	void Subscribe<TListener>(Action a, Action<Exception> b = null) where TListener : IClanEventHandler;

	void Subscribe<TListener, TData>(Action<TData> a, Action<Exception> b = null) where TListener : IEventHandler3<TData>;

	void Subscribe<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null) where TListener : IEventHandler<TData1, TData2>;
}
