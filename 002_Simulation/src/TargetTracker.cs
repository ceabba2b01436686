/*
 * Shows one pooled indicator object per tracked target, attached to the local player's rigidbody
 * and turned each tick to face the target's center of mass. Initialize must run after injection
 * and before UpdateTargets, since it sets the prefab, capacity and stale-key buffer and
 * preallocates the pool. UpdateTargets matches the indicator set to the given dictionary's keys,
 * up to capacity. Tick re-aims every live indicator against the main camera.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TargetTracker : IInjectionListener, ITickable {
 /// <summary>
 /// The lambda reads prefab and ObjectPool when it is called, not when it is built, so it works
 /// once Initialize has set the prefab.
 /// </summary>
 private readonly Func<GameObject> indicatorFactory;
 private Dictionary<int, GameObject> indicators;
 private Dictionary<int, Rigidbody> targetBodies;
 private FasterList<int> staleTargets;
 private GameObject prefab;
 private int capacity;
 /// <summary>
 /// Above this absolute dot product between the indicator's forward and the camera's right, the
 /// camera's up is used as the LookAt up hint instead. A value of 0.9 is about 26 degrees.
 /// </summary>
 private float alignmentThreshold = 0.9f;
 private GameObjectPool pool;
 private TargetLinkIndex targetSelector;
 private TargetingService playerProvider;
 private RigidbodyLocator rigidbodyLocator;

 public TargetTracker()
 {
  this.indicatorFactory = (Func<GameObject>) (() => GameObjectPoolExtensions.AddRecycleOnDisableForGameObject(this.ObjectPool, this.prefab, true, true));
 }

 void IInjectionListener.OnDependenciesInjected()
 {
  this.indicators = new Dictionary<int, GameObject>();
  this.targetBodies = new Dictionary<int, Rigidbody>();
 }

 [Svelto.IoC.Inject]
 internal GameObjectPool ObjectPool
 {
  get {
   return this.pool;
  }
  set {
   this.pool = value;
  }
 }

 [Svelto.IoC.Inject]
 internal TargetLinkIndex TargetSelector
 {
  get {
   return this.targetSelector;
  }
  set {
   this.targetSelector = value;
  }
 }

 [Svelto.IoC.Inject]
 internal TargetingService PlayerProvider
 {
  get {
   return this.playerProvider;
  }
  set {
   this.playerProvider = value;
  }
 }

 [Svelto.IoC.Inject]
 internal RigidbodyLocator RigidbodyLookup
 {
  get {
   return this.rigidbodyLocator;
  }
  set {
   this.rigidbodyLocator = value;
  }
 }

 internal void Initialize(GameObject indicatorPrefab, int maxIndicators)
 {
  this.prefab = indicatorPrefab;
  this.capacity = maxIndicators;
  this.staleTargets = new FasterList<int>(this.capacity);
  this.PreallocateIndicators();
 }

 public void UpdateTargets(Dictionary<int, int> activeTargets)
 {
  this.RemoveStaleTargets(activeTargets);
  // Stale targets are removed first so freed slots can be reused. When the set is already full, no
  // new targets are added.
  if (this.indicators.Count == this.capacity) {
   return;
  }
  Dictionary<int, int>.KeyCollection.Enumerator keys = activeTargets.Keys.GetEnumerator();
  while (keys.MoveNext()) {
   int targetId = keys.Current;
   // Only the keys of activeTargets are read. Once capacity is reached, the remaining keys are
   // skipped: with capacity 3 and two live indicators, only the first new key met is added.
   if (this.indicators.Count < this.capacity && !this.indicators.ContainsKey(targetId)) {
    this.indicators[targetId] = this.SpawnIndicator(targetId);
   }
  }
 }

 public void Tick(float deltaTime)
 {
  if (this.indicators.Count <= 0) {
   return;
  }
  this.OrientIndicators();
 }

 private void RemoveStaleTargets(Dictionary<int, int> activeTargets)
 {
  // Keys are collected first and removed afterwards, because removing from a Dictionary while
  // enumerating its keys throws InvalidOperationException.
  this.staleTargets.Clear();
  Dictionary<int, GameObject>.KeyCollection.Enumerator keys = this.indicators.Keys.GetEnumerator();
  while (keys.MoveNext()) {
   int targetId = keys.Current;
   if (!activeTargets.ContainsKey(targetId)) {
    this.staleTargets.Add(targetId);
   }
  }
  FasterListEnumerator<int> stale = this.staleTargets.GetEnumerator();
  while (stale.MoveNext()) {
   int targetId = stale.Current;
   GameObject indicator = this.indicators[targetId];
   // The indicator is deactivated, and its entries are then dropped from both dictionaries.
   indicator.SetActive(false);
   this.indicators.Remove(targetId);
   this.targetBodies.Remove(targetId);
  }
 }

 private void PreallocateIndicators()
 {
  this.ObjectPool.Preallocate(this.prefab.name, this.capacity, this.indicatorFactory);
 }

 private GameObject SpawnIndicator(int targetId)
 {
  GameObject indicator = this.ObjectPool.Use(this.prefab.name, this.indicatorFactory);
  // The local player and the target are both turned into rigidbodies through TargetSelector's
  // secondary value for TargetType.Player.
  int localIndex = this.TargetSelector.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, this.PlayerProvider.GetLocalPlayerId());
  Rigidbody localBody = this.RigidbodyLookup.GetRigidbody(Simulation.Hardware.Weapons.TargetType.Player, localIndex);
  indicator.transform.parent = localBody.transform;
  // centerOfMass is in the rigidbody's local space, which matches localPosition under the new
  // parent.
  indicator.transform.localPosition = localBody.centerOfMass;
  int targetIndex = this.TargetSelector.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, targetId);
  this.targetBodies[targetId] = this.RigidbodyLookup.GetRigidbody(Simulation.Hardware.Weapons.TargetType.Player, targetIndex);
  Vector3 targetCenter = this.targetBodies[targetId].worldCenterOfMass;
  indicator.transform.LookAt(targetCenter, Vector3.up);
  indicator.SetActive(true);
  return indicator;
 }

 private void OrientIndicators()
 {
  Dictionary<int, GameObject>.Enumerator entries = this.indicators.GetEnumerator();
  while (entries.MoveNext()) {
   GameObject indicator = this.indicators[entries.Current.Key];
   Vector3 targetCenter = this.targetBodies[entries.Current.Key].worldCenterOfMass;
   // The first aim uses the camera's right as up. If the forward ends up nearly parallel to it,
   // for example a dot of -0.95, that up hint is degenerate and the indicator is re-aimed with the
   // camera's up. A dot of 0.5 keeps the first aim.
   indicator.transform.LookAt(targetCenter, Camera.main.transform.right);
   float dot = Vector3.Dot(indicator.transform.forward, Camera.main.transform.right);
   float alignment = Mathf.Abs(dot);
   if (alignment <= this.alignmentThreshold) {
    continue;
   }
   indicator.transform.LookAt(targetCenter, Camera.main.transform.up);
  }
 }
}
