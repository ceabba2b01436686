/*
 * Tracks the player's premium membership and three integer stats fetched through the service
 * layer. On framework initialization it requests the stats and the premium status. The answers
 * fill valueA to valueC and set the premium flag, the lifetime flag and the expiry time. Tick
 * compares the expiry with the current UTC time and, once it has passed, clears the flag and
 * raises onExpired. Purchases arrive through OnPurchaseCompleted, which closes the premium view
 * and restarts the expiry clock; the listener add and remove methods are synchronized.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PremiumTimeManager : Svelto.Context.IWaitForFrameworkInitialization, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase {
    private bool requestPending;
    private bool statsLoaded;
    private bool premiumActive;
    private bool lifetimePremium;
    private GameObject premiumView;
    private DateTime premiumExpiry;
    /// <summary>
    /// Both events start with an empty delegate, so Invoke never needs a null check.
    /// </summary>
    private Action<TimeSpan> onTimeChanged = delegate { };
    private Action onExpired = delegate { };
    private int valueA;
    private int valueB;
    private int valueC;
    private Svelto.ServiceLayer.IServiceRequestFactory requestFactory;
    private Svelto.Factories.IGameObjectFactory gameObjectFactory;

    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory RequestFactory {
        private get {
            return this.requestFactory;
        }
        set {
            this.requestFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal Svelto.Factories.IGameObjectFactory GameObjectFactory {
        private get {
            return this.gameObjectFactory;
        }
        set {
            this.gameObjectFactory = value;
        }
    }

    public PremiumTimeManager() {
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTimeListener(Action<TimeSpan> listener) {
        this.onTimeChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTimeListener(Action<TimeSpan> listener) {
        this.onTimeChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddExpiredListener(Action listener) {
        this.onExpired += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveExpiredListener(Action listener) {
        this.onExpired -= listener;
    }

    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized() {
        this.RequestStats();
        this.RequestPremiumStatus(false);
    }

    public int GetValueA() {
        return this.valueA;
    }

    private void SetValueA(int value) {
        this.valueA = value;
    }

    public int GetValueB() {
        return this.valueB;
    }

    private void SetValueB(int value) {
        this.valueB = value;
    }

    public int GetValueC() {
        return this.valueC;
    }

    private void SetValueC(int value) {
        this.valueC = value;
    }

    public TimeSpan GetTimeLeft() {
        // Returns zero once the expiry has passed or was never set, so the result is never
        // negative.
        TimeSpan span = new TimeSpan(0, 0, 0);
        if (this.premiumExpiry > DateTime.UtcNow) {
            span = this.premiumExpiry - DateTime.UtcNow;
        }
        return span;
    }

    public bool IsReady() {
        // True only after the stats have arrived and no request is pending; each RequestStats call
        // marks the stats as not loaded again.
        return !this.requestPending && this.statsLoaded;
    }

    public bool IsPremium() {
        return this.premiumActive;
    }

    public bool HasLifetimePremium() {
        return this.lifetimePremium;
    }

    public void Tick(float deltaTime) {
        // Example: with an expiry ten seconds ahead, the first tick after those ten seconds turns
        // premium off and notifies listeners. Later ticks do nothing, because premiumActive is
        // already false.
        if (this.premiumActive && DateTime.UtcNow > this.premiumExpiry) {
            this.premiumActive = false;
            this.onExpired.Invoke();
        }
    }

    public void RequestPremiumStatus(bool forceRefresh) {
        PremiumStatusRequest request = this.RequestFactory.Create<PremiumStatusRequest>();
        // When forceRefresh is set, Refresh is called on the request before it runs; failures of
        // either request go to OnRequestFailed.
        if (forceRefresh) {
            request.Refresh();
        }
        request.SetAnswer(new ServiceAnswer<TimedLock>(new Action<TimedLock>(this.OnPremiumStatusReceived), new Action<ServiceBehaviour>(this.OnRequestFailed)));
        request.Execute();
    }

    private void RequestStats() {
        IStatsRequest request;
        // Cleared first, so IsReady reports false while the request is in flight.
        this.statsLoaded = false;
        request = this.RequestFactory.Create<IStatsRequest>();
        request.SetAnswer(new ServiceAnswer<IntTriple>(new Action<IntTriple>(this.OnStatsReceived), new Action<ServiceBehaviour>(this.OnRequestFailed)));
        request.Execute();
    }

    private void OnStatsReceived(IntTriple values) {
        this.SetValueA(values.ackq);
        this.SetValueB(values.ackr);
        this.SetValueC(values.acks);
        this.statsLoaded = true;
    }

    public void OnPurchaseCompleted(PremiumPurchaseResponse response) {
        this.requestPending = false;
        this.HidePremiumView();
        this.premiumActive = true;
        this.lifetimePremium = response.hasPremiumForLife;
        // The expiry is stored as an absolute UTC time, so GetTimeLeft and Tick can later work out
        // the time remaining from the clock.
        this.premiumExpiry = DateTime.UtcNow + response.timeLeft;
        this.onTimeChanged.Invoke(response.timeLeft);
    }

    private void OnRequestFailed(ServiceBehaviour behaviour) {
        // Shows the error, removes any open premium view and clears the pending flag. A failed
        // stats request leaves statsLoaded false, so IsReady stays false.
        ErrorReporter2.ShowError(behaviour);
        this.HidePremiumView();
        this.requestPending = false;
    }

    public void ShowPremiumView() {
        // The prefab is named by a stored string. Calling this twice replaces the reference, so
        // HidePremiumView destroys only the latest view.
        this.premiumView = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517078170));
        this.premiumView.SetActive(true);
    }

    public void HidePremiumView() {
        if (this.premiumView != null) {
            UnityEngine.Object.Destroy(this.premiumView);
        }
    }

    private void OnPremiumStatusReceived(TimedLock status) {
        // Premium counts as active when the status is locked (recorded as lifetime) or has a
        // non-zero duration. Example: unlocked with 2 days left sets the expiry to now plus 2 days
        // and passes 2 days to listeners; unlocked with a zero duration only logs.
        if (status.IsLocked() || status.GetDuration() != TimeSpan.Zero) {
            this.premiumActive = true;
            this.lifetimePremium = status.IsLocked();
            this.premiumExpiry = DateTime.UtcNow + status.GetDuration();
            Telemetry.LogSimple();
            this.onTimeChanged.Invoke(status.GetDuration());
        } else {
            Telemetry.LogSimpleAlt();
        }
    }
}
