/// <summary>
/// Shows pooled hit particles and positional sounds for cix cannon nodes, and drives their cargo
/// animations and blade visibility. Add indexes each cannon by item descriptor and by ID,
/// preallocates one pooled instance of each hit prefab, and subscribes to the cannon's hit and
/// cargo events. MachineStunNode additions only hook stun changes. Hits arrive both from those
/// events and from ShotFiredObserver, whose OnShotFired routes each hit by target kind. The create
/// delegates read shared prefab fields, so every Use helper sets its field before asking the pool.
/// </summary>
internal sealed class WeaponEffectsEngine : Svelto.Context.IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
    public WeaponEffectsEngine() {
        // The delegates are built once, so every Preallocate and Use call receives the same
        // instances. The lambdas read the prefab fields when the pool invokes them, not at
        // construction.
        createAudioSource = CreateAudioSource;
        createPlayerHit = () => ObjectPool.AddRecycleOnDisableForParticles(playerHitPrefab, true, true);
        createEnvironmentHit = () => ObjectPool.AddRecycleOnDisableForParticles(environmentHitPrefab, true, true);
        createTowerHit = () => ObjectPool.AddRecycleOnDisableForParticles(towerHitPrefab, true, true);
        createGroundedHit = () => ObjectPool.AddRecycleOnDisableForParticles(groundedHitPrefab, true, true);
    }

    /// <summary>
    /// Only this constructor subscribes to shot events, and OnFrameworkDestroyed relies on
    /// shotFiredObserver having been set here.
    /// </summary>
    public WeaponEffectsEngine(ShotFiredObserver dispatcher) : this() {
        shotFiredObserver = dispatcher;
        shotFiredObserver.AddAction(new Svelto.Observer.ObserverAction<HitInfo>(OnShotFired));
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
        shotFiredObserver.RemoveAction(new Svelto.Observer.ObserverAction<HitInfo>(OnShotFired));
    }

    [Svelto.IoC.Inject]
    internal GameObjectPool ObjectPool {
        get { return objectPool; }
        private set { objectPool = value; }
    }

    public System.Type[] AcceptedNodes() {
        return new System.Type[] { typeof(cix), typeof(MachineStunNode) };
    }

    public void Add(Svelto.ECS.INode node) {
        if (node is cix) {
            var hasCannon = node as cix;

            // The indexer overwrites any cannon already stored under the same item descriptor,
            // while cannonsById.Add throws on a duplicate ID.
            cannonsByItem[hasCannon.acbk.itemDescriptor] = hasCannon;
            // The local-team flag chooses between the first and second variant of each prefab to
            // preallocate.
            PreallocateEffects(hasCannon, (bool)hasCannon.acbc.IsOnLocalTeam());
            cannonsById.Add(hasCannon.ID, hasCannon);

            var cannonShootingSound = hasCannon.acba;
            // These four handlers are the same ones OnShotFired calls, so both paths show
            // identical effects.
            cannonShootingSound.GetHitEnemy().subscribers += OnPlayerHit;
            cannonShootingSound.GetHitEnemySplash().subscribers += OnEnvironmentHit;
            cannonShootingSound.GetHitProtonium().subscribers += OnTowerHit;
            cannonShootingSound.GetHitEnvironment().subscribers += OnGroundedHit;

            var hasFusionTower = hasCannon.acbb;
            // Both a state change and a finish release this cannon's persistent environment
            // effect.
            hasFusionTower.GetOnStateChanged().subscribers += RemoveEnvironmentEffect;
            hasFusionTower.GetOnFinished().subscribers += RemoveEnvironmentEffect;
            hasFusionTower.GetOnStarted().subscribers += OnCargoOpened;
            hasFusionTower.GetOnStopped().subscribers += OnCargoClosed;

            // If this check on acaz is true at registration, the cargo-open sequence runs at once
            // with the cannon's own ID, as though the started event had fired.
            if (hasCannon.acaz.__nd667c9ae13a57f75ef794a59())
                OnCargoOpened(hasCannon.acbb, hasCannon.ID);
        }
        else if (node is MachineStunNode) {
            var bladeEffect = node as MachineStunNode;

            // Local and remote stun events share one handler.
            bladeEffect.stunComponent.machineStunned.subscribers += OnMachineStunChanged;
            bladeEffect.stunComponent.remoteMachineStunned.subscribers += OnMachineStunChanged;
        }
    }

    public void Remove(Svelto.ECS.INode node) {
        if (node is cix) {
            var hasCannon = node as cix;

            // Only the ID map is cleared, and the entries in cannonsByItem and
            // activeEnvironmentEffects stay.
            cannonsById.Remove(hasCannon.ID);

            var shootingSound = hasCannon.acba;
            shootingSound.GetHitEnemy().subscribers -= OnPlayerHit;
            shootingSound.GetHitEnemySplash().subscribers -= OnEnvironmentHit;
            shootingSound.GetHitProtonium().subscribers -= OnTowerHit;
            shootingSound.GetHitEnvironment().subscribers -= OnGroundedHit;

            var hasFusionTower = hasCannon.acbb;
            hasFusionTower.GetOnStateChanged().subscribers -= RemoveEnvironmentEffect;
            hasFusionTower.GetOnFinished().subscribers -= RemoveEnvironmentEffect;
            hasFusionTower.GetOnStarted().subscribers -= OnCargoOpened;
            hasFusionTower.GetOnStopped().subscribers -= OnCargoClosed;
        }
        else if (node is MachineStunNode) {
            var bladeEffect = node as MachineStunNode;

            bladeEffect.stunComponent.machineStunned.subscribers -= OnMachineStunChanged;
            bladeEffect.stunComponent.remoteMachineStunned.subscribers -= OnMachineStunChanged;
        }
    }

    void OnShotFired(ref HitInfo hit)
    {
        var itemDescriptor = hit.Item;
        
        // Hits from items never registered through Add are ignored.
        if (cannonsByItem.ContainsKey(itemDescriptor))
        {
            // Target kinds without a case fall through the switch and show nothing.
            switch (hit.TargetKind)
            {
                // Player Target
                case Simulation.Hardware.Weapons.TargetType.Player:
                    // A grounded player hit takes the shield-impact path instead of the player
                    // path, and the handlers ignore the null sender.
                    if (hit.IsGrounded)
                        OnGroundedHit(null, hit);
                    else
                        OnPlayerHit(null, hit);
                    break;
                // Environment Target
                case Simulation.Hardware.Weapons.TargetType.Environment:
                    // Environment hits are later resolved through hit.Index instead of the item
                    // descriptor.
                    OnEnvironmentHit(null, hit);
                    break;
                // Team Base Target
                case Simulation.Hardware.Weapons.TargetType.TeamBase:
                // Fusion Tower Target
                case Simulation.Hardware.Weapons.TargetType.FusionTower:
                    // Team base and fusion tower hits share the tower effect.
                    OnTowerHit(null, hit);
                    break;
            }
        }
    }

    void PreallocateEffects(cix cannon, bool useDamagedVariant) {
        GameModeType gameMode = PlatformInfo.GetGameMode();
        // Tower prefabs are preallocated only in these three modes. In other modes, towerHitPrefab
        // stays unset until a tower hit calls UseTowerHitEffect.
        if (gameMode == GameModeType.Normal || gameMode == GameModeType.Ranked || gameMode == GameModeType.TeamDeathMatch) {
            towerHitPrefab = useDamagedVariant ? cannon.acbg.GetImpactProtoniumPrefab() : cannon.acbg.GetImpactProtoniumPrefabEnemy();

            // The prefab name is the pool key, and createTowerHit reads towerHitPrefab, which has
            // just been set.
            ObjectPool.Preallocate(towerHitPrefab.name, 1, createTowerHit);
        }

        // When true, the flag picks the first object here and the non-enemy prefab for tower and
        // shield impacts.
        playerHitPrefab = useDamagedVariant ? cannon.acbf.GetFirstObject() : cannon.acbf.GetSecondObject();

        environmentHitPrefab = cannon.acbe.GetEffectPrefab();
        groundedHitPrefab = useDamagedVariant ? cannon.acbh.GetImpactShieldPrefab() : cannon.acbh.GetImpactShieldPrefabEnemy();

        // These three pools each get one instance, created by delegates that read the prefab
        // fields assigned just above.
        ObjectPool.Preallocate(playerHitPrefab.name, 1, createPlayerHit);
        ObjectPool.Preallocate(environmentHitPrefab.name, 1, createEnvironmentHit);
        ObjectPool.Preallocate(groundedHitPrefab.name, 1, createGroundedHit);
    }

    void OnPlayerHit(Crew sender, HitInfo hit) {
        // The item must be in cannonsByItem, because this indexer throws otherwise. OnShotFired
        // checks this before calling.
        var cannon = cannonsByItem[hit.Item];

        var childStatus = hit.HasDamage;

        // HasDamage picks the first object when true and the second otherwise.
        var vfx = UsePlayerHitEffect(childStatus ? cannon.acbf.GetFirstObject() : cannon.acbf.GetSecondObject());

        ShowEffect(vfx, hit.Position, hit.Direction);

        // Weapons owned locally play the GetName event. Other weapons play the enemy-has-hit event
        // only for damaging critical hits, and the GetFooterText event otherwise.
        if ((bool)cannon.acbc.weaponOwnedByMe)
            PlaySoundAt(cannon.acbf.GetName(), hit.Position);
        else if (childStatus && hit.IsCritical)
            PlaySoundAt(cannon.acbf.GetEnemyHasHitPlayerAudioEvent(), hit.Position);
        else
            PlaySoundAt(cannon.acbf.GetFooterText(), hit.Position);
    }

    void OnEnvironmentHit(Crew sender, HitInfo hit) {
        cix cannon;
        // An index that matches no registered cannon ID drops the hit without effect or sound.
        if (!cannonsById.TryGetValue(hit.Index, out cannon))
            return;

        // Each index keeps one persistent effect. The first hit takes it from the pool, and later
        // hits only move it, until RemoveEnvironmentEffect releases it.
        if (!activeEnvironmentEffects.ContainsKey(hit.Index))
        {
            var prefab = cannon.acbe.GetEffectPrefab();

            activeEnvironmentEffects[hit.Index] = UseEnvironmentHitEffect(prefab);
            activeEnvironmentEffects[hit.Index].SetActive(true);
        }

        activeEnvironmentEffects[hit.Index].transform.position = hit.Position;
        // Parenting to acbd.T makes the effect follow that transform after placement.
        activeEnvironmentEffects[hit.Index].transform.parent = cannon.acbd.T;
        PlaySoundAt(cannon.acbe.GetAudioEvent(), hit.Position);
    }

    void OnTowerHit(Crew sender, HitInfo hit) {
        var cannon = cannonsByItem[hit.Item];

        var hasDamage = hit.HasDamage;

        // The same HasDamage rule as player hits picks the protonium prefab or its enemy variant.
        var effect = UseTowerHitEffect(hasDamage ? cannon.acbg.GetImpactProtoniumPrefab() : cannon.acbg.GetImpactProtoniumPrefabEnemy());

        ShowEffect(effect, hit.Position, hit.Direction);
        // Tower hits reuse the environment audio event from acbe.
        PlaySoundAt(cannon.acbe.GetAudioEvent(), hit.Position);
    }

    void OnGroundedHit(Crew sender, HitInfo hit) {
        var cannon = cannonsByItem[hit.Item];

        var hasDamage = hit.HasDamage;

        var effect = UseGroundedHitEffect(hasDamage ? cannon.acbh.GetImpactShieldPrefab() : cannon.acbh.GetImpactShieldPrefabEnemy());

        ShowEffect(effect, hit.Position, hit.Direction);

        // IsPenetrating picks the shield impact event, and otherwise the hit-me event plays.
        if (hit.IsPenetrating)
            PlaySoundAt(cannon.acbh.GetImpactShieldAudioEvent(), hit.Position);
        else
            PlaySoundAt(cannon.acbh.GetImpactShieldAudioEventHitMe(), hit.Position);
    }

    void OnCargoOpened(Cargo cargo, int id) {
        // The indexer throws if the ID was never added or has already been removed.
        var cannon = cannonsById[id];
        PlayCargoAnimation(cargo, id, cargo.GetAnimation(), true);

        // The closed sound is stopped before the open and state sounds start, all posted on the
        // cannon's audio object.
        Fabric.EventManager.Instance.PostEvent(cannon.acbj.GetClosedAudioEvent(), Fabric.EventAction.StopSound, null, cannon.acay.GetAudioGameObject());
        Fabric.EventManager.Instance.PostEvent(cannon.acbi.GetOpenAudioEvent(), Fabric.EventAction.PlaySound, null, cannon.acay.GetAudioGameObject());
        Fabric.EventManager.Instance.PostEvent(cargo.GetStateName(), Fabric.EventAction.PlaySound, null, cannon.acay.GetAudioGameObject());

        // Marking the cargo active lets OnCargoClosed act on the next stop event.
        cargo.SetActive(true);
    }

    void OnCargoClosed(Cargo cargo, int id) {
        // Closing an inactive cargo does nothing, so a stop without a prior open is ignored.
        if (cargo.IsActive())
        {
            var cannon = cannonsById[id];
            
            PlayCargoAnimation(cargo, id, cargo.GetAnimation(), false);

            Fabric.EventManager.Instance.PostEvent(cannon.acbi.GetOpenAudioEvent(), Fabric.EventAction.StopSound, null, cannon.acay.GetAudioGameObject());
            Fabric.EventManager.Instance.PostEvent(cargo.GetStateName(), Fabric.EventAction.StopSound, null, cannon.acay.GetAudioGameObject());
            Fabric.EventManager.Instance.PostEvent(cannon.acbj.GetClosedAudioEvent(), Fabric.EventAction.PlaySound, null, cannon.acay.GetAudioGameObject());

            cargo.SetActive(false);
        }
    }

    void OnMachineStunChanged(Simulation.IMachineStunComponent stunComponent, int machineId)
    {
        // Scans every registered cannon, and all cannons with this machineId show their blades
        // only while not stunned.
        foreach (var cannon in cannonsById)
        {
            if (cannon.Value.acbc.machineId == machineId)
            {
                cannon.Value.acbl.teslaBladesParentGameObject.SetActive(!stunComponent.stunned);
            }
        }
    }

    void PlayCargoAnimation(Cargo cargo, int id, UnityEngine.Animation animation, bool forward)
    {
        UnityEngine.AnimationState state = animation[ObfuscatedStrings.GetString(1517137046)];

        // While the clip is playing, only the direction flips, so an open interrupted halfway
        // reverses from its current frame. Otherwise playback starts at 0 going forward, or at the
        // clip length going backward.
        if (animation.isPlaying)
            state.speed = forward ? 1 : -1;
        else
        {
            state.speed = forward ? 1 : -1;
            state.time = forward ? 0 : animation[ObfuscatedStrings.GetString(1517137046)].length;

            animation.Play();
        }
    }

    void RemoveEnvironmentEffect(Cargo cargo, int id)
    {
        // Does nothing when this ID has no effect. Otherwise the object leaves the map before
        // being deactivated, so the next environment hit fetches a fresh one.
        if (activeEnvironmentEffects.ContainsKey(id))
        {
            var vfx = activeEnvironmentEffects[id];
            activeEnvironmentEffects.Remove(id);
            vfx.SetActive(false);
        }
    }

    static void ShowEffect(UnityEngine.GameObject effect, UnityEngine.Vector3 position, UnityEngine.Vector3 direction) {
        // A null from the pool is skipped without error.
        if (effect != null) {
            effect.transform.position = position;
            // LookAt aims the effect's forward axis along the hit direction from its new position.
            effect.transform.LookAt(effect.transform.position + direction);
            effect.SetActive(true);
        }
    }

    UnityEngine.GameObject UsePlayerHitEffect(UnityEngine.GameObject prefab)
    {
        // The field is set first because createPlayerHit reads playerHitPrefab if the pool must
        // instantiate.
        playerHitPrefab = prefab;
        return ObjectPool.Use(playerHitPrefab.name, createPlayerHit);
    }

    UnityEngine.GameObject UseEnvironmentHitEffect(UnityEngine.GameObject prefab) {
        environmentHitPrefab = prefab;
        // Same ordering as UsePlayerHitEffect, so createEnvironmentHit builds from this prefab.
        return ObjectPool.Use(environmentHitPrefab.name, createEnvironmentHit);
    }

    UnityEngine.GameObject UseTowerHitEffect(UnityEngine.GameObject prefab)
    {
        towerHitPrefab = prefab;
        // Setting the field here also covers modes where PreallocateEffects never assigned it.
        return ObjectPool.Use(towerHitPrefab.name, createTowerHit);
    }

    UnityEngine.GameObject UseGroundedHitEffect(UnityEngine.GameObject prefab)
    {
        groundedHitPrefab = prefab;
        return ObjectPool.Use(groundedHitPrefab.name, createGroundedHit);
    }

    UnityEngine.GameObject CreateAudioSource() {
        return ObjectPool.AddRecycleOnDisableForAudio();
    }

    void PlaySoundAt(string eventName, UnityEngine.Vector3 position)
    {
        // Each sound takes a pooled audio object that is moved to the hit position before the
        // event is posted on it.
        UnityEngine.GameObject audioSource = ObjectPool.Use(1, createAudioSource);
        audioSource.SetActive(true);
        audioSource.transform.position = position;
        Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PlaySound, null, audioSource);
    }

    private readonly System.Func<UnityEngine.GameObject> createAudioSource;
    private readonly System.Func<UnityEngine.GameObject> createPlayerHit;
    private readonly System.Func<UnityEngine.GameObject> createEnvironmentHit;
    private readonly System.Func<UnityEngine.GameObject> createTowerHit;
    private readonly System.Func<UnityEngine.GameObject> createGroundedHit;

    /// <summary>
    /// These hold the most recently requested prefab of each kind, not a value per cannon, and both
    /// the Use helpers and the create delegates read them.
    /// </summary>
    private UnityEngine.GameObject playerHitPrefab;
    private UnityEngine.GameObject environmentHitPrefab;
    private UnityEngine.GameObject towerHitPrefab;
    private UnityEngine.GameObject groundedHitPrefab;
    
    private ShotFiredObserver shotFiredObserver;

    private GameObjectPool objectPool;

    /// <summary>
    /// Keyed by hit.Index and cleared per ID by RemoveEnvironmentEffect.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> activeEnvironmentEffects = new System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>();
    private System.Collections.Generic.Dictionary<int, cix> cannonsById = new System.Collections.Generic.Dictionary<int, cix>();
    /// <summary>
    /// Keyed by item descriptor and used by the hit handlers that resolve hit.Item.
    /// </summary>
    private System.Collections.Generic.Dictionary<ItemDescriptor, cix> cannonsByItem = new System.Collections.Generic.Dictionary<ItemDescriptor, cix>();
}
