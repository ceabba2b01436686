/*
 * Holds a small array of uint values loaded once through an IUserIdsRequest and reports its first
 * element to two kinds of listeners. Loading starts when dependency injection finishes.
 * WhenValueReady handlers get the first element once, either immediately or when the load lands.
 * Capacity listeners hear every later change made by SetCapacity or SetLevel. Both delegates start
 * as no-op handlers, so they are invoked without null checks.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;

internal sealed class CounterService : IInjectionListener, PlaybackService
{
    private Action<uint> valueReadyEvent;

    private Action<uint> valueChangedEvent;

    private uint[] values;

    private static Action<uint> defaultHandler;

    private IServiceRequestFactory requestFactory;

    public CounterService()
    {
        this.valueReadyEvent = delegate (uint value)
        {
        };

        if (CounterService.defaultHandler == null)
        {
            CounterService.defaultHandler = new Action<uint>(IgnoreValue);
        }
        this.valueChangedEvent = CounterService.defaultHandler;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        LoadValue();
    }

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }
        set
        {
            this.requestFactory = value;
        }
    }

    public void WhenValueReady(Action<uint> value)
    {
        if (this.values != null)
        {
            // Once values exist, the handler runs immediately and is not stored.
            value(this.values[0]);
        }
        else
        {
            this.valueReadyEvent = (Action<uint>)Delegate.Combine(this.valueReadyEvent, value);
        }
    }

    public void AddCapacityListener(Action<uint> value)
    {
        this.valueChangedEvent = (Action<uint>)Delegate.Combine(this.valueChangedEvent, value);
    }

    public void RemoveCapacityListener(Action<uint> value)
    {
        this.valueChangedEvent = (Action<uint>)Delegate.Remove(this.valueChangedEvent, value);
    }

    public void SetCapacity(uint value)
    {
        // Replaces whatever was loaded with a one-element array, so a later load answer is
        // ignored.
        this.values = new uint[1];
        this.values[0] = value;
        this.valueChangedEvent(this.values[0]);
    }

    public void SetLevel(int value)
    {
        if (this.values != null)
        {
            // Adds a signed offset to the first element, so 5 with -2 gives 3. A sum below zero
            // wraps when it is cast back to uint.
            var ofNumber = (int)this.values[0] + value;
            this.values[0] = (uint)ofNumber;
            this.valueChangedEvent(this.values[0]);
        }
    }

    private void LoadValue()
    {
        IServiceRequest request = this.RequestFactory.Create<IUserIdsRequest>().SetAnswer(new ServiceAnswer<uint[]>(OnValueLoaded, OnLoadFailed));
        request.Execute();
    }

    private void OnValueLoaded(uint[] slotIds)
    {
        // Only the first answer is kept. SetLevel(0) then reports the loaded value, unchanged, to
        // capacity listeners.
        if (this.values == null)
        {
            this.values = slotIds;
            this.valueReadyEvent(this.values[0]);
            this.SetLevel(0);
        }
    }

    private void OnLoadFailed(ServiceBehaviour behaviour)
    {
        ErrorReporter2.ShowError(behaviour);
    }

    private static void IgnoreValue(uint slotId)
    {
    }
}
