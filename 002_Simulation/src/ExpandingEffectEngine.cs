/// <summary>
/// Animates beam effects for dvu nodes, stored by ID, and starts one when its amyl toggle event
/// fires. Each Tick, every active effect is updated in turn. It places its trail over the first two
/// frames, stretches the beam to the distance from the target to amyi.T, scales distortion, spins
/// and widens the beam, and advances a distance-weighted fade. When the fade completes, ResetEffect
/// hides the effect and restores its starting state, so a later toggle can start it again.
/// </summary>
internal sealed class ExpandingEffectEngine : Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    public System.Type[] AcceptedNodes()
    {
        return new System.Type[] { typeof(dvu) };
    }

    public void Add(Svelto.ECS.INode node)
    {
        // Nodes of other types are ignored rather than cast, both here and in Remove.
        if (node is dvu)
        {
            var neo = node as dvu;
            
            // Dictionary.Add throws on a duplicate ID, so a node must be removed before another
            // with the same ID is added.
            effectsById.Add(neo.ID, neo);

            neo.amyl.GetOnToggled().subscribers += OnAmmoTriggered;
        }
    }

    public void Remove(Svelto.ECS.INode node)
    {
        if (node is dvu)
        {
            var neo = node as dvu;

            effectsById.Remove(neo.ID);

            // Unsubscribing stops later toggles from indexing effectsById with an ID that is no
            // longer stored.
            neo.amyl.GetOnToggled().subscribers -= OnAmmoTriggered;
        }
    }

    public void Tick(float d)
    {
        // The dictionary must not gain or lose entries while this enumeration runs.
        var enumerator = effectsById.GetEnumerator();

        while (enumerator.MoveNext())
        {
            dvu effect = enumerator.Current.Value;

            // Effects whose amyi.T object is inactive in the hierarchy are skipped, including
            // those ResetEffect has switched off.
            if (effect != null && effect.amyi.T.gameObject.activeInHierarchy)
            {
                UpdateInitialPosition(effect);
                UpdateLength(effect);
                UpdateDistortion(effect);
                UpdateRotation(effect, d);
                UpdateWidth(effect, d);
                UpdateFade(effect, d);
            }
        }
    }

    void UpdateInitialPosition(dvu node)
    {
        // frameCount works as a two-step latch: 0 moves the trail to the target, 1 snaps it back
        // to the local origin, and 2 or more does nothing until ResetEffect sets it back to 0.
        if (node.amyj.frameCount == 0)
        {
            // Sets a floor on trail time: 0.02 becomes 0.1, while 0.5 stays 0.5.
            node.amyj.GetTrailRenderer().time = System.Math.Max(0.1f, node.amyj.GetTrailRenderer().time);

            ProjectileMotion motion = node.amyk;
            // The trail starts 0.2 times the GetTargetRotation vector beyond the target position.
            node.amyj.GetTrailRenderer().transform.position = motion.GetTargetPosition() + (motion.GetTargetRotation() * 0.2f);

            node.amyj.frameCount++;
        }
        else if (node.amyj.frameCount == 1)
        {
            node.amyj.GetTrailRenderer().transform.localPosition = UnityEngine.Vector3.zero;

            node.amyj.frameCount++;
        }
    }

    static void UpdateLength(dvu node)
    {
        cgj effect = node.amyj;
        UnityEngine.Vector3 scale = effect.GetBeamTransform().localScale;
        // Beam length is the world distance from the target to amyi.T. Points 12 units apart give
        // scale.z = 12, and x and y keep whatever UpdateWidth has built up.
        scale.z = UnityEngine.Vector3.Distance(node.amyk.GetTargetPosition(), node.amyi.T.position);

        effect.GetBeamTransform().localScale = scale;
    }

    static void UpdateRotation(dvu node, float deltaTime)
    {
        UnityEngine.Transform transform = node.amyj.GetBeamTransform();
        UnityEngine.Quaternion rotation = transform.localRotation;
        UnityEngine.Vector3 angles = rotation.eulerAngles;

        // eulerAngles are in degrees, so a rotation speed of 90 with deltaTime 0.5 adds 45 degrees
        // around local z.
        angles.z += node.amyj.GetRotationSpeed() * deltaTime;

        rotation.eulerAngles = angles;

        transform.localRotation = rotation;
    }

    static void UpdateWidth(dvu node, float deltaTime)
    {
        cgj effect = node.amyj;
        UnityEngine.Vector3 scale = effect.GetBeamTransform().localScale;
        // Width keeps growing for as long as the effect runs, and only ResetEffect restores the
        // initial scale.
        scale.x += node.amyj.GetWidthGrowthRate() * deltaTime;
        scale.y += node.amyj.GetWidthGrowthRate() * deltaTime;

        effect.GetBeamTransform().localScale = scale;
    }

    void UpdateDistortion(dvu node)
    {
        cgj effect = node.amyj;
        // Distortion follows beam length: a distance of 10 with a distortion scale of 0.3 writes
        // 3. ResetEffect writes 0 to the same property.
        effect.GetMaterial().SetFloat(ObfuscatedStrings.GetString(1517137123), UnityEngine.Vector3.Distance(node.amyk.GetTargetPosition(), node.amyi.T.position) * effect.GetDistortionScale());
    }

    void UpdateFade(dvu node, float deltaTime)
    {
        cgj effect = node.amyj;

        if (effect.GetFadeEnabled())
        {
            // The delay is measured from amym.launchTime on the time-since-level-load clock.
            float elapsed = UnityEngine.Time.timeSinceLevelLoad - node.amym.launchTime;
            
            if (elapsed > effect.GetFadeDelay())
            {
                // Once progress reaches 1, the next tick resets the effect instead of advancing
                // it.
                if (effect.GetFadeProgress() < 1)
                {
                    // Dividing by distance makes long beams fade more slowly. Speed 20, deltaTime
                    // 0.1 and distance 40 add 0.05 per tick.
                    effect.SetFadeProgress(effect.GetFadeProgress() + ((effect.GetFadeSpeed() * deltaTime) / UnityEngine.Vector3.Distance(node.amyk.GetTargetPosition(), node.amyi.T.position)));

                    // Clamps overshoot, so the material never receives a value above 1.
                    if (effect.GetFadeProgress() > 1)
                        effect.SetFadeProgress(1);

                    effect.GetMaterial().SetFloat(ObfuscatedStrings.GetString(1517137102), effect.GetFadeProgress());
                }
                else
                    ResetEffect(node);
            }
        }
    }

    void OnAmmoTriggered(AmmoComponent packet, int id)
    {
        // The id must be one registered by Add, because the indexer throws otherwise.
        StartEffect(effectsById[id]);
    }

    static void ResetEffect(dvu node)
    {
        // Clearing the trail points keeps the next run from drawing the previous path.
        node.amyj.GetTrailRenderer().Clear();

        node.amyj.frameCount = 0;
        // Once this object is inactive, Tick skips the effect.
        node.amyi.T.gameObject.SetActive(false);
        // Shows again the two objects that StartEffect hid.
        node.amyj.__nd1a4cc2fd28bf9b20c5a0911().SetActive(true);
        node.amyj.__n2b19a132e05c0867a4e845dd().SetActive(true);
        node.amyj.SetFadeProgress(0);

        // Zeroes the same fade and distortion material properties that UpdateFade and
        // UpdateDistortion write.
        node.amyj.GetMaterial().SetFloat(ObfuscatedStrings.GetString(1517137102), 0);
        node.amyj.GetMaterial().SetFloat(ObfuscatedStrings.GetString(1517137123), 0);
        node.amyj.SetFadeProgress(0);

        // Undoes UpdateLength and UpdateWidth by restoring the initial scale, then zeroes the z
        // spin added by UpdateRotation.
        node.amyj.GetBeamTransform().localScale = node.amyj.GetInitialScale();
        UnityEngine.Quaternion rotation = node.amyj.GetBeamTransform().localRotation;
        UnityEngine.Vector3 angles = rotation.eulerAngles;
        angles.z = 0;
        rotation.eulerAngles = angles;
        node.amyj.GetBeamTransform().localRotation = rotation;

        // Removes the multiplier that StartEffect applied to the trail time.
        node.amyj.GetTrailRenderer().time = node.amyj.GetBaseTrailTime();
    }

    static void StartEffect(dvu node)
    {
        cgj effect = node.amyj;
        effect.__nd1a4cc2fd28bf9b20c5a0911().SetActive(false);
        effect.__n2b19a132e05c0867a4e845dd().SetActive(false);
        // Fading only happens after this call, and ResetEffect leaves the flag set.
        effect.SetFadeEnabled(true);

        // With a base time of 0.4 and a multiplier of 3, the trail lasts 1.2 seconds.
        effect.GetTrailRenderer().time = effect.GetBaseTrailTime() * effect.GetTrailTimeMultiplier();
    }

    /// <summary>
    /// Keyed by node ID and shared by Tick, Add, Remove and the toggle handler.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, dvu> effectsById = new System.Collections.Generic.Dictionary<int, dvu>();
}
