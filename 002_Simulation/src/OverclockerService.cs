internal sealed partial class OverclockerService : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, IInjectionListener {

 /// <summary>
 /// Per-player state keyed by player id, created or reset by OnPlayerAdded; the public getters
 /// throw KeyNotFoundException for ids never seen.
 /// </summary>
 private System.Collections.Generic.Dictionary<int, OverclockerService.OverclockerState> _states;

 /// <summary>
 /// Levels are read by index throughout; FindLevelIndex expects thresholds to rise with the index,
 /// and the last entry is the cap.
 /// </summary>
 private System.Collections.Generic.List<OverclockerService.OverclockerLevel> _levels;

 /// <summary>
 /// Set by two separate response callbacks; only when both are set does LoadData's completion run.
 /// </summary>
 private bool _levelsLoaded;

 private bool _configLoaded;

 /// <summary>
 /// Raised with player id and level number when UpdateProgress moves a player to a new level index.
 /// </summary>
 private System.Action<int, uint> _onLevelChanged;

 /// <summary>
 /// Raised only in practice mode when a player registers, with the first level's number.
 /// </summary>
 private System.Action<int, uint> _onLevelInitialized;

 /// <summary>
 /// Raised on every UpdateProgress for a known player, with stored progress, delta and band ratio.
 /// </summary>
 private System.Action<int, float, float, float> _onProgressChanged;

 private Svelto.ServiceLayer.IServiceRequestFactory _serviceRequestFactory;

 private OverclockerLevelStore _playerData;

 private CubeStatistics _frameworkRegistry;

 private IOverclockerView _overclockerView;

 private ConfigProvider _configProvider;

 public OverclockerService() {
  this._states = new System.Collections.Generic.Dictionary<int, OverclockerService.OverclockerState>();
  // Empty default handlers mean Invoke never meets a null delegate.
  this._onLevelChanged = new System.Action<int, uint>((int playerId, uint level) => {
  });
  this._onLevelInitialized = new System.Action<int, uint>((int playerId, uint level) => {
  });
  this._onProgressChanged = new System.Action<int, float, float, float>((int playerId, float progress, float delta, float ratio) => {
  });
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddLevelChangedListener(System.Action<int, uint> listener) {
  this._onLevelChanged = (System.Action<int, uint>)System.Delegate.Combine(this._onLevelChanged, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveLevelChangedListener(System.Action<int, uint> listener) {
  this._onLevelChanged = (System.Action<int, uint>)System.Delegate.Remove(this._onLevelChanged, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddLevelInitializedListener(System.Action<int, uint> listener) {
  this._onLevelInitialized = (System.Action<int, uint>)System.Delegate.Combine(this._onLevelInitialized, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveLevelInitializedListener(System.Action<int, uint> listener) {
  this._onLevelInitialized = (System.Action<int, uint>)System.Delegate.Remove(this._onLevelInitialized, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void AddProgressChangedListener(System.Action<int, float, float, float> listener) {
  this._onProgressChanged = (System.Action<int, float, float, float>)System.Delegate.Combine(this._onProgressChanged, listener);
 }

 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public void RemoveProgressChangedListener(System.Action<int, float, float, float> listener) {
  this._onProgressChanged = (System.Action<int, float, float, float>)System.Delegate.Remove(this._onProgressChanged, listener);
 }

 void IInjectionListener.OnDependenciesInjected() {
  // Registers OnPlayerAdded with the statistics object; removal in OnFrameworkDestroyed works with
  // a fresh delegate because delegates to the same method and target compare equal.
  this.FrameworkRegistry.AddOnCountChanged(new System.Action<int, uint, bool>(this.OnPlayerAdded));
 }

 void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
  this.FrameworkRegistry.RemoveOnCountChanged(new System.Action<int, uint, bool>(this.OnPlayerAdded));
 }

 [Svelto.IoC.Inject]
 internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory {
  private get {
   return this._serviceRequestFactory;
  }
  set {
   this._serviceRequestFactory = value;
  }
 }

 [Svelto.IoC.Inject]
 internal OverclockerLevelStore PlayerData {
  private get {
   return this._playerData;
  }
  set {
   this._playerData = value;
  }
 }

 [Svelto.IoC.Inject]
 internal CubeStatistics FrameworkRegistry {
  private get {
   return this._frameworkRegistry;
  }
  set {
   this._frameworkRegistry = value;
  }
 }

 [Svelto.IoC.Inject]
 internal IOverclockerView OverclockerView {
  private get {
   return this._overclockerView;
  }
  set {
   this._overclockerView = value;
  }
 }

 [Svelto.IoC.Inject]
 internal ConfigProvider ConfigProvider {
  private get {
   return this._configProvider;
  }
  set {
   this._configProvider = value;
  }
 }

 /// <summary>
 /// Levels and config load first; BuildLevels is passed as the completion and runs once both
 /// answers are in.
 /// </summary>
 public void OnFrameworkInitialized() {
  this.LoadData(new System.Action(this.BuildLevels));
 }

 /// <summary>
 /// Returns false with a bonus of 0 once the player is at the top level index; otherwise bonus is
 /// category bonus times relative factor times amount, e.g. 2 × 1.5 × 10 = 30.
 /// </summary>
 public bool TryComputeBonus(int playerId, int otherPlayerId, CategoryKind category, uint amount, out float bonus) {
  bool canGain = (float)this._states[playerId].LevelIndex < (float)this.GetMaxLevelIndex();
  bonus = 0f;
  if (canGain) {
   OverclockerConfig config = this.PlayerData.GetCurrentSettings();
   float categoryBonus = this.GetCategoryBonus(category, config);
   float relativeFactor = 1f;
   // Objective events keep a factor of 1; DamageTaken and Destroyed swap the player order, so the
   // factor is measured from the other player's side.
   if (category != CategoryKind.Objective) {
    if (category == CategoryKind.DamageTaken || category == CategoryKind.Destroyed) {
     relativeFactor = this.ComputeRelativeFactor(otherPlayerId, playerId);
    } else {
     relativeFactor = this.ComputeRelativeFactor(playerId, otherPlayerId);
    }
   }
   bonus = categoryBonus * relativeFactor * (float)amount;
  }
  return canGain;
 }

 /// <summary>
 /// Ignores unknown players. Delta is the new raw progress minus the stored, possibly capped,
 /// progress, and the stored value is capped at the top level's threshold.
 /// </summary>
 public void UpdateProgress(int playerId, float progress, bool recalculateFromStart) {
  OverclockerService.OverclockerState state;
  if (this._states.TryGetValue(playerId, out state)) {
   int levelIndex;
   uint level;
   int maxLevelIndex = this.GetMaxLevelIndex();
   float currentThreshold;
   float previousThreshold;
   float delta = progress - state.Progress;
   state.Progress = System.Math.Min(progress, (float)this._levels[maxLevelIndex].GetThreshold());
   levelIndex = 0;
   // Without recalculateFromStart the search begins at the current level, so lower progress never
   // lowers the level; searching from 0 can move it down.
   if (!recalculateFromStart) {
    levelIndex = this.FindLevelIndex(state.LevelIndex, progress);
   } else {
    levelIndex = this.FindLevelIndex(0, progress);
   }
   // Capped at the top index. With thresholds 100, 250, 500, level index 0 and progress 180, the
   // search skips 100 and stops at 250, giving index 1.
   levelIndex = System.Math.Min(levelIndex, maxLevelIndex);
   if (levelIndex != state.LevelIndex) {
    level = this._levels[levelIndex].GetLevel();
    state.LevelIndex = levelIndex;
    // Listeners hear of the change before the view shows the level-up, and neither runs when the
    // index is unchanged.
    this._onLevelChanged.Invoke(playerId, level);
    this.OverclockerView.ShowLevelUp(playerId, level, this.PlayerData.GetLevel(level));
   }
   currentThreshold = (float)this._levels[state.LevelIndex].GetThreshold();
   previousThreshold = 0f;
   if (state.LevelIndex > 0) {
    previousThreshold = (float)this._levels[state.LevelIndex - 1].GetThreshold();
   }
   // Ratio is the share of the current level's band already covered: with previous 100, current
   // 250 and progress 180, it is 1 - 70/150 ≈ 0.53.
   float ratio = 1f - (currentThreshold - state.Progress) / (currentThreshold - previousThreshold);
   this._onProgressChanged.Invoke(playerId, state.Progress, delta, ratio);
  }
 }

 public float GetProgress(int playerId) {
  return this._states[playerId].Progress;
 }

 public float GetLevelThreshold(int levelIndex) {
  return (float)this._levels[levelIndex].GetThreshold();
 }

 public int GetLevelIndex(int playerId) {
  return this._states[playerId].LevelIndex;
 }

 /// <summary>
 /// Returns the first index from startIndex whose threshold is at or above progress, or the last
 /// index when progress exceeds them all.
 /// </summary>
 private int FindLevelIndex(int startIndex, float progress) {
  for (int i = startIndex; i < this._levels.Count; i++) {
   if (progress <= (float)this._levels[i].GetThreshold()) {
    return i;
   }
  }
  return this._levels.Count - 1;
 }

 /// <summary>
 /// Both requests run at once and share one callback; whichever answer arrives second triggers it,
 /// and if either never answers it never runs.
 /// </summary>
 private void LoadData(System.Action onLoaded) {
  System.Action callback = onLoaded;
  GetOverclockerLevelsRequest levelsRequest = this.ServiceRequestFactory.Create<GetOverclockerLevelsRequest>();
  levelsRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<uint, OverclockerLevelData>>(new System.Action<Svelto.DataStructures.ReadOnlyDictionary<uint, OverclockerLevelData>>((Svelto.DataStructures.ReadOnlyDictionary<uint, OverclockerLevelData> levels) => {
   this.OnLevelsLoaded(levels, callback);
  }
  )));
  ((Svelto.ServiceLayer.IServiceRequest)levelsRequest).Execute();
  GetOverclockerConfigRequest configRequest = this.ServiceRequestFactory.Create<GetOverclockerConfigRequest>();
  configRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<OverclockerConfig>(new System.Action<OverclockerConfig>((OverclockerConfig config) => {
   this.OnConfigLoaded(config, callback);
  }
  )));
  ((Svelto.ServiceLayer.IServiceRequest)configRequest).Execute();
 }

 private void OnConfigLoaded(OverclockerConfig config, System.Action onLoaded) {
  this.PlayerData.SetCurrentSettings(config);
  this._configLoaded = true;
  if (this.IsDataLoaded()) {
   onLoaded.Invoke();
  }
 }

 private void OnLevelsLoaded(Svelto.DataStructures.ReadOnlyDictionary<uint, OverclockerLevelData> levels, System.Action onLoaded) {
  this.PlayerData.SetLevels(levels);
  this._levelsLoaded = true;
  if (this.IsDataLoaded()) {
   onLoaded.Invoke();
  }
 }

 private bool IsDataLoaded() {
  return this._configLoaded && this._levelsLoaded;
 }

 private float ComputeRelativeFactor(int playerId, int otherPlayerId) {
  OverclockerConfig config = this.PlayerData.GetCurrentSettings();
  OverclockerService.OverclockerState state = this._states[playerId];
  OverclockerService.OverclockerState otherState = this._states[otherPlayerId];
  // Each difference is divided by its config scale and clamped to [-1, 1]; the sum is clamped
  // again, so the result lies between 0 and 2. Example: the other player starting 30 later with
  // scale 60 gives 0.5, and being two levels higher with scale 4 gives 0.5, so the factor is 2.
  float timeFactor = UnityEngine.Mathf.Clamp((otherState.StartTime - state.StartTime) / (float)config.GetTimeDifferenceScale(), -1f, 1f);
  float levelFactor = UnityEngine.Mathf.Clamp((otherState.LevelIndex - state.LevelIndex) / (float)config.GetLevelDifferenceScale(), -1f, 1f);
  return 1f + UnityEngine.Mathf.Clamp(timeFactor + levelFactor, -1f, 1f);
 }

 /// <summary>
 /// Categories without a case keep a multiplier of 1; BaseDefend and BaseAttack share the base
 /// bonus.
 /// </summary>
 private float GetCategoryBonus(CategoryKind category, OverclockerConfig config) {
  float bonus = 1f;
  CategoryKind kind = category;
  switch (kind) {
  case CategoryKind.Kill: {
    bonus = (float)config.GetKillBonus();
    break;
   }
  case CategoryKind.Damage: {
    bonus = (float)config.GetDamageBonus();
    break;
   }
  case CategoryKind.KillAssist: {
    bonus = (float)config.GetKillAssistBonus();
    break;
   }
  case CategoryKind.Objective: {
    bonus = (float)config.GetObjectiveBonus();
    break;
   }
  case CategoryKind.DamageTaken: {
    bonus = (float)config.GetDamageTakenBonus();
    break;
   }
  case CategoryKind.Destroyed: {
    bonus = (float)config.GetDestroyedBonus();
    break;
   }
  case CategoryKind.Healing: {
    bonus = (float)config.GetHealingBonus();
    break;
   }
  case CategoryKind.HealAssist: {
    bonus = (float)config.GetHealAssistBonus();
    break;
   }
  case CategoryKind.BaseDefend: {
    bonus = (float)config.GetBaseBonus();
    break;
   }
  case CategoryKind.BaseAttack: {
    bonus = (float)config.GetBaseBonus();
    break;
   }
  }
  return bonus;
 }

 /// <summary>
 /// Replaces any earlier state for the same id, starting from zero progress at level index 0.
 /// </summary>
 private void OnPlayerAdded(int playerId, uint startTime, bool isLocal) {
  OverclockerService.OverclockerState state = new OverclockerService.OverclockerState();
  state.StartTime = (float)startTime;
  state.Progress = 0f;
  state.LevelIndex = 0;
  this._states[playerId] = state;
  // In practice mode the first level is announced right away, which reads _levels[0] and so needs
  // the levels built first.
  if (PlatformInfo.GetGameMode() == GameModeType.PraticeMode) {
   uint level = this._levels[0].GetLevel();
   this._onLevelInitialized.Invoke(playerId, level);
  }
 }

 /// <summary>
 /// Returns -1 while no levels are loaded.
 /// </summary>
 private int GetMaxLevelIndex() {
  int maxLevelIndex = this._levels.Count - 1;
  return maxLevelIndex;
 }

 /// <summary>
 /// Pairs a level number with the progress threshold needed to reach it.
 /// </summary>
 private sealed class OverclockerLevel : System.IComparable<OverclockerService.OverclockerLevel> {

  private uint _level;

  private uint _threshold;

  public OverclockerLevel(uint level, uint threshold) {
   this.SetLevel(level);
   this.SetThreshold(threshold);
  }

  public uint GetLevel() {
   return this._level;
  }

  private void SetLevel(uint level) {
   this._level = level;
  }

  public uint GetThreshold() {
   return this._threshold;
  }

  private void SetThreshold(uint threshold) {
   this._threshold = threshold;
  }

  /// <summary>
  /// Orders by level number only, ignoring thresholds; equal levels compare as 0.
  /// </summary>
  public int CompareTo(OverclockerService.OverclockerLevel other) {
   int result = 0;
   if (this.GetLevel() < other.GetLevel()) {
    result = -1;
   }
   if (this.GetLevel() > other.GetLevel()) {
    result = 1;
   }
   return result;
  }
 }

 /// <summary>
 /// A mutable class, so changes made through a reference taken from _states persist without writing
 /// it back.
 /// </summary>
 private sealed class OverclockerState {

  /// <summary>
  /// Converted from the uint start time given on registration; only differences between players are
  /// used.
  /// </summary>
  public float StartTime;

  public float Progress;

  public int LevelIndex;

  public OverclockerState() {
  }
 }
}
