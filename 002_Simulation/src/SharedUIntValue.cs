/*
 * Keeps a uint array fetched once after injection and exposes its first element as a shared value
 * with change and set notifications. Change listeners are called on every change of element zero.
 * A listener added after the data arrives gets the current value immediately. Set listeners fire
 * only when SetValue actually changed the value. Until the answer arrives, UpdateValue and
 * SetValue do nothing.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;

internal sealed class SharedUIntValue : IInjectionListener, GameStateService
{
	private Action<uint> _onChanged;
	private Action<uint> _onSet;
	private uint[] _values;

	[Inject]
	public IServiceRequestFactory ServiceRequests
	{
		private get;
		set;
	}
	public SharedUIntValue()
	{
		this._onChanged = delegate { };
		this._onSet = delegate { };
	}
	void IInjectionListener.OnDependenciesInjected()
	{
		this.RequestValues();
	}
	public void AddChangedListener(Action<uint> onUpdatedObservers)
	{
		if (this._values != null)
		{
			onUpdatedObservers(this._values[0]);
		}
		this._onChanged = (Action<uint>)Delegate.Combine(this._onChanged, onUpdatedObservers);
	}
	public void RemoveChangedListener(Action<uint> onUpdatedObservers)
	{
		this._onChanged = (Action<uint>)Delegate.Remove(this._onChanged, onUpdatedObservers);
	}
	public void AddSetListener(Action<uint> onNotificationSpectatorCountObservers)
	{
		this._onSet = (Action<uint>)Delegate.Combine(this._onSet, onNotificationSpectatorCountObservers);
	}
	public void RemoveSetListener(Action<uint> onNotificationSpectatorCountObservers)
	{
		this._onSet = (Action<uint>)Delegate.Remove(this._onSet, onNotificationSpectatorCountObservers);
	}
	/// <summary>
	/// Precondition: the fetch has answered. Before that, _values is null and indexing it throws.
	/// </summary>
	public uint GetValue()
	{
		return this._values[0];
	}
	/// <summary>
	/// Returns true only when the data is loaded and the value differs; for example, setting 5 when
	/// it is already 5 returns false and notifies no one.
	/// </summary>
	public bool UpdateValue(uint currentCount)
	{
		if (this._values != null && this._values[0] != currentCount)
		{
			this._values[0] = currentCount;
			this._onChanged(this._values[0]);
			return true;
		}
		return false;
	}
	public void SetValue(uint currentCount)
	{
		if (this.UpdateValue(currentCount))
		{
			this._onSet(currentCount);
		}
	}
	private void RequestValues()
	{
		IServiceRequest service = this.ServiceRequests.Create<FetchItemIdsRequest>().SetAnswer(new ServiceAnswer<uint[]>(delegate (uint[] answer)
		{
			// If _values is already set, this answer is dropped and listeners are not called.
			if (this._values == null)
			{
				this._values = answer;
				this._onChanged(this._values[0]);
			}
		}, new Action<ServiceBehaviour>(this.OnRequestFailed)));
		service.Execute();
	}
	private void OnRequestFailed(ServiceBehaviour error)
	{
		ErrorReporter2.ShowError(error);
	}
}
