/*
 * Turns a machine's impact events into recoil, camera shake, a pooled visual effect and a sound.
 * Add indexes each MechanicalNode by ID, asks the pool to preallocate two instances of its effect
 * prefab and subscribes four handlers, and Remove undoes both. Each handler looks up the node by
 * the event's id and drops events for ids it no longer holds. Pooled instances come from one
 * shared factory that reads currentPrefab when it is called, so every pool call sets that field
 * first.
 */
using Fabric;
using Simulation;
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class ImpactEffectsEngine : Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
  private GameObject currentPrefab;
  /// <summary>
  /// Built once in the constructor; the lambda captures this and reads currentPrefab at call time,
  /// not at construction.
  /// </summary>
  private readonly Func<GameObject> createPrefabInstance;
  private GameObjectPool prefabPool;
  private IGameObjectFactory gameObjectFactory;
  private CommandBuilder config;
  /// <summary>
  /// Keyed by node ID; the handlers resolve ids here, so an event that arrives after Remove does
  /// nothing.
  /// </summary>
  private Dictionary<int, MechanicalNode> nodes = new Dictionary<int, MechanicalNode>();

  public ImpactEffectsEngine()
  {
    this.createPrefabInstance = (Func<GameObject>) (() => GameObjectPoolExtensions.AddRecycleOnDisableForGameObject(this.PrefabPool, this.currentPrefab, true, true));
  }

  [Inject]
  internal GameObjectPool PrefabPool
  {
    get
    {
      return this.prefabPool;
    }
    private set
    {
      this.prefabPool = value;
    }
  }

  [Inject]
  internal IGameObjectFactory GameObjectFactory
  {
    private get
    {
      return this.gameObjectFactory;
    }
    set
    {
      this.gameObjectFactory = value;
    }
  }

  [Inject]
  internal CommandBuilder Config
  {
    get
    {
      return this.config;
    }
    private set
    {
      this.config = value;
    }
  }

  public Type[] AcceptedNodes()
  {
    return new Type[1]
    {
      typeof (MechanicalNode)
    };
  }

  public void Add(Svelto.ECS.INode node)
  {
    MechanicalNode node1 = node as MechanicalNode;
    this.nodes.Add(node1.ID, node1);
    // Preallocation is requested before the subscriptions, ahead of the first effect event.
    this.PreallocatePrefab(node1.RotationData.UseAlternatePrefab(), node1.PrefabData);
    node1.DampingData.GetRecoilEvent().subscribers += new Action<ImpactEvent, int>(this.OnRecoil);
    node1.DampingData.GetShakeEvent().subscribers += new Action<ImpactEvent, int>(this.OnShake);
    node1.DampingData.GetEffectEvent().subscribers += new Action<ImpactEvent, int>(this.OnEffect);
    node1.DampingData.GetSoundEvent().subscribers += new Action<ImpactEvent, int>(this.OnSound);
  }

  public void Remove(Svelto.ECS.INode node)
  {
    MechanicalNode node1 = node as MechanicalNode;
    this.nodes.Remove(node1.ID);
    node1.DampingData.GetRecoilEvent().subscribers -= new Action<ImpactEvent, int>(this.OnRecoil);
    node1.DampingData.GetShakeEvent().subscribers -= new Action<ImpactEvent, int>(this.OnShake);
    node1.DampingData.GetEffectEvent().subscribers -= new Action<ImpactEvent, int>(this.OnEffect);
    node1.DampingData.GetSoundEvent().subscribers -= new Action<ImpactEvent, int>(this.OnSound);
  }

  private void OnRecoil(ImpactEvent value, int id)
  {
    MechanicalNode node;
    if (!this.nodes.TryGetValue(id, out node))
      return;
    this.ApplyRecoil(node);
  }

  private void OnShake(ImpactEvent value, int id)
  {
    MechanicalNode node;
    if (!(this.nodes.TryGetValue(id, out node) && node.RotationData.ShouldShake()))
      return;
    this.ShakeCamera(node.ThrustData);
  }

  private void OnEffect(ImpactEvent value, int id)
  {
    MechanicalNode node;
    if (!this.nodes.TryGetValue(id, out node))
      return;
    this.SpawnEffect(node);
  }

  private void OnSound(ImpactEvent value, int id)
  {
    MechanicalNode node;
    if (!this.nodes.TryGetValue(id, out node))
      return;
    this.PlaySound(node);
  }

  private void PreallocatePrefab(bool textureGroupsMode, PrefabSource grenade)
  {
    ImpactEffectsEngine engine = this;
    GameObject gameObject;
    // The alternate prefab is used only when the node asks for it and one is set; otherwise the
    // default prefab is chosen.
    if (textureGroupsMode && (UnityEngine.Object) grenade.GetAlternatePrefab() != (UnityEngine.Object) null)
    {
      gameObject = grenade.GetAlternatePrefab();
    }
    else
    {
      gameObject = grenade.GetPrefab();
    }
    engine.currentPrefab = gameObject;
    // The pool is keyed by prefab name, and currentPrefab must be assigned above because
    // createPrefabInstance reads it.
    this.PrefabPool.Preallocate(this.currentPrefab.name, 2, this.createPrefabInstance);
  }

  private void PlaySound(MechanicalNode node)
  {
    // Sound is posted only when the node is in range, and it is attached to the GameObject of
    // HealthData.T.
    if (!node.MountData.inRange)
      return;
    string str = node.StabilityData.GetAudioEventName();
    Transform transform = node.HealthData.T;
    EventManager.Instance.PostEvent(str, EventAction.PlaySound, (object) null, transform.gameObject);
  }

  private void SpawnEffect(MechanicalNode node)
  {
    // Skips effects that are off screen, on an inactive object or disabled by BalanceData.
    if (node.MountData.offScreen)
      return;
    Transform transform = node.HealthData.T;
    PrefabSource prefabSource = node.PrefabData;
    Transform muzzle = node.GroundData.GetMuzzleTransform();
    if (!transform.gameObject.activeSelf || node.BalanceData.IsEffectDisabled())
      return;
    GameObject effect = null;
    // Uses the same prefab choice as PreallocatePrefab. If neither prefab is set, effect stays
    // null and an error is logged.
    if (node.RotationData.UseAlternatePrefab() && (UnityEngine.Object) prefabSource.GetAlternatePrefab() != (UnityEngine.Object) null)
    {
      this.currentPrefab = prefabSource.GetAlternatePrefab();
      effect = this.PrefabPool.Use(this.currentPrefab.name, this.createPrefabInstance);
    }
    else if ((UnityEngine.Object) prefabSource.GetPrefab() != (UnityEngine.Object) null)
    {
      this.currentPrefab = prefabSource.GetPrefab();
      effect = this.PrefabPool.Use(this.currentPrefab.name, this.createPrefabInstance);
    }
    if ((UnityEngine.Object) effect == (UnityEngine.Object) null)
    {
      Utility.Console.LogError(ObfuscatedStrings.GetString(1517137076), true);
      return;
    }
    // Picks the offset point from the prefab source's list using its current index.
    this.PlaceEffect(prefabSource.GetOffsetPoints()[prefabSource.GetCurrentIndex()], muzzle, effect);
  }

  private void PlaceEffect(
    Transform offSetPoint,
    Transform slotParentTransform,
    GameObject note)
  {
    if ((UnityEngine.Object) offSetPoint == (UnityEngine.Object) null || (UnityEngine.Object) note == (UnityEngine.Object) null)
      return;
    note.SetActive(true);
    Transform transform = note.transform;
    // Parents the effect to the muzzle and resets its local transform, then moves it to the offset
    // point's world position. It keeps the muzzle's rotation and scale but sits at the offset
    // point.
    transform.parent = slotParentTransform;
    transform.localPosition = Vector3.zero;
    transform.localRotation = Quaternion.identity;
    transform.localScale = Vector3.one;
    if (!((UnityEngine.Object) offSetPoint != (UnityEngine.Object) null))
      return;
    transform.position = offSetPoint.position;
  }

  private void ApplyRecoil(MechanicalNode node)
  {
    if (node.MountData.offScreen)
      return;
    Rigidbody rb = node.LegData.rb;
    if (!((UnityEngine.Object) rb != (UnityEngine.Object) null))
      return;
    // Applies an impulse along the muzzle's forward axis, scaled by the recoil force, at
    // MovementData's position, so it can also add torque.
    rb.AddForceAtPosition(node.GroundData.GetMuzzleTransform().forward * node.SuspensionData.GetRecoilForce(), node.MovementData.GetPosition(), ForceMode.Impulse);
  }

  private void ShakeCamera(Sensors motionViewScript)
  {
    if (!((UnityEngine.Object) motionViewScript.GetCameraShake() != (UnityEngine.Object) null) || !motionViewScript.IsShakeActive())
      return;
    // Values are clamped before the shake starts: an intensity of 12 becomes 10.1, and a duration
    // of -1 becomes 0.
    float amount = Mathf.Clamp(motionViewScript.GetShakeIntensity(), 0.0f, 10.1f);
    float duration = Mathf.Clamp(motionViewScript.GetShakeDuration(), 0.0f, 15f);
    motionViewScript.GetCameraShake().StartShake(amount, duration);
  }
}
