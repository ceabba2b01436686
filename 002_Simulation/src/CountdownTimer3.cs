/// <summary>
/// Counts down a number of seconds against the wall clock and raises three events: ready when Start
/// leaves the finished state, seconds-changed with the rounded-up remainder while running, and
/// finished when the remainder reaches zero. Start arms it, Tick must be called repeatedly to
/// advance it, and Stop halts it without raising finished.
/// </summary>
internal sealed class CountdownTimer3 {

 private System.DateTime _lastTime;

 private bool _wasFinished;

 private double _remainingSeconds;

 private int _lastSeconds;

 private bool _isStopping;

 private bool _isRunning;

 private System.Action<int> _onSecondsChanged;

 private System.Action _onReady;

 private System.Action _onFinished;

 public CountdownTimer3() {
  // Begins in the finished state with an effectively endless remainder, so the first Start that
  // leaves time on the clock raises ready.
  this._wasFinished = true;
  this._remainingSeconds = double.MaxValue;
  // Each event starts with an empty handler, so Invoke never meets a null delegate even with no
  // listeners.
  this._onSecondsChanged = new System.Action<int>((int seconds) => {
  }
  );
  this._onReady = new System.Action(() => {
  }
  );
  this._onFinished = new System.Action(() => {
  }
  );
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddSecondsListener(System.Action<int> listener) {
  this._onSecondsChanged = (System.Action<int>)System.Delegate.Combine(this._onSecondsChanged, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveSecondsListener(System.Action<int> listener) {
  this._onSecondsChanged = (System.Action<int>)System.Delegate.Remove(this._onSecondsChanged, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddReadyListener(System.Action listener) {
  this._onReady = (System.Action)System.Delegate.Combine(this._onReady, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveReadyListener(System.Action listener) {
  this._onReady = (System.Action)System.Delegate.Remove(this._onReady, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddFinishedListener(System.Action listener) {
  this._onFinished = (System.Action)System.Delegate.Combine(this._onFinished, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveFinishedListener(System.Action listener) {
  this._onFinished = (System.Action)System.Delegate.Remove(this._onFinished, listener);
 }

 public void Start(double seconds) {
  this._remainingSeconds = seconds;
  this._lastTime = System.DateTime.UtcNow;
  this._isRunning = true;
  this._isStopping = false;
  // Ready fires only when the finished flag flips; after Stop the flag is still false, so
  // restarting with time left raises nothing.
  bool finished = this.IsFinished();
  if (finished != this._wasFinished) {
   this._wasFinished = finished;
   this._onReady.Invoke();
  }
 }

 public void Stop() {
  this._isRunning = false;
  // With time left, later Ticks keep draining the remainder, but silently, because every event
  // needs the running flag.
  if (this._remainingSeconds > 0d) {
   this._isStopping = true;
  }
 }

 public bool IsFinished() {
  return this._remainingSeconds <= 0d && this._isRunning;
 }

 public void Tick(float deltaTime) {
  if (this._isRunning || this._isStopping) {
   System.DateTime now = System.DateTime.UtcNow;
   // Elapsed time is measured on the wall clock between calls, not taken from the deltaTime
   // argument.
   float elapsed = System.Convert.ToSingle((now - this._lastTime).TotalSeconds);
   this._lastTime = now;
   if (this._remainingSeconds > 0d) {
    this._remainingSeconds -= elapsed;
   }
   bool finished = this.IsFinished();
   if (finished != this._wasFinished) {
    this._wasFinished = finished;
    // Finished is raised only when the change happens while running; both flags then clear and
    // further Ticks do nothing until the next Start.
    if (this._isRunning) {
     this._onFinished.Invoke();
    }
    this._isRunning = false;
    this._isStopping = false;
   }
   int seconds = this.GetRemainingSeconds();
   if (seconds != this._lastSeconds || this._lastSeconds == 0) {
    this._lastSeconds = seconds;
    if (this._isRunning) {
     this._onSecondsChanged.Invoke(this._lastSeconds);
    }
   }
  }
 }

 /// <summary>
 /// Rounds up, so 2.3 seconds left reads as 3 and -0.2 reads as 0.
 /// </summary>
 public int GetRemainingSeconds() {
  return (int)System.Math.Ceiling(this._remainingSeconds);
 }
}
