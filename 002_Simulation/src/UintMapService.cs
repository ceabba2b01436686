/*
 * Loads a uint-to-uint map once after dependency injection and hands it to callers through
 * WhenLoaded. Callers arriving before the answer are chained onto a delegate that fires when the
 * map lands, and later callers get the cached map at once. The delegate starts as a shared static
 * no-op, so it can be invoked without a null check.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;
using System.Collections.Generic;

internal sealed class UintMapService : IInjectionListener, ThresholdProvider
{
    private Action<IDictionary<uint, uint>> loadAvatarLevelsEvent;
    private IDictionary<uint, uint> dataCache;
    private IServiceRequestFactory requestFactory;
    /// <summary>
    /// Shared by all instances and created once by the first constructor.
    /// </summary>
    private static Action<IDictionary<uint, uint>> defaultHandler;

    public UintMapService()
    {
        if (UintMapService.defaultHandler == null)
        {
            UintMapService.defaultHandler = new Action<IDictionary<uint, uint>>(IgnoreValues);
        }

        this.loadAvatarLevelsEvent = UintMapService.defaultHandler;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Reset so that WhenLoaded queues callers until this request answers.
        this.dataCache = null;
        IServiceRequest request = this.RequestFactory.Create<IUintMapRequest>().SetAnswer(new ServiceAnswer<IDictionary<uint, uint>>(OnLoaded, OnLoadFailed));
        request.Execute();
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

    public void WhenLoaded(Action<IDictionary<uint, uint>> value)
    {
        if (this.dataCache != null)
        {
            value(this.dataCache);
        }
        else
        {
            this.loadAvatarLevelsEvent = (Action<IDictionary<uint, uint>>)Delegate.Combine(this.loadAvatarLevelsEvent, value);
        }
    }

    private void OnLoaded(IDictionary<uint, uint> answer)
    {
        this.dataCache = answer;
        this.ProcessEntries();
        this.loadAvatarLevelsEvent(this.dataCache);
    }

    /// <summary>
    /// On failure the error is shown, and queued callers are never called.
    /// </summary>
    private void OnLoadFailed(ServiceBehaviour behaviour)
    {
        ErrorReporter2.ShowError(behaviour);
    }

    private void ProcessEntries()
    {
        for (uint num = 1u; num < this.dataCache.Count; num += 1u)
        {
        }
    }

    private static void IgnoreValues(IDictionary<uint, uint> values)
    {
    }
}
