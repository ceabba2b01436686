/*
 * Each tick sets the weapon state's aiming flag for the nano beam crosshair. While that crosshair
 * is active, it walks every ComponentsNode2 and picks nodes whose weapon is owned by the local
 * player, whose movement is not set and whose equipment check passes. For each such node it casts
 * a target ray from the first weapon transform towards the last known target position. The flag
 * becomes true as soon as one ray's first hit is an ally, and false in every other case, including
 * any other crosshair type.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class NanoBeamTargetingEngine : Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase {
    private Svelto.ECS.IEngineNodeDB nodesDb;
    private WeaponStateController weaponState;
    private TargetRegistry targetRegistry;
    private TargetingService targeting;
    private TargetLinkIndex linkIndex;
    private TargetHandlerRegistry targetHandlers;
    private RigidbodyLocator rigidbodyLocator;
    private IPlayerValidator playerValidator;

    [Svelto.IoC.Inject]
    internal WeaponStateController WeaponState {
        private get {
            return weaponState;
        }
        set {
            weaponState = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetRegistry Targets {
        private get {
            return targetRegistry;
        }
        set {
            targetRegistry = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetingService Targeting {
        private get {
            return targeting;
        }
        set {
            targeting = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetLinkIndex LinkIndex {
        private get {
            return linkIndex;
        }
        set {
            linkIndex = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetHandlerRegistry TargetHandlers {
        private get {
            return targetHandlers;
        }
        set {
            targetHandlers = value;
        }
    }

    [Svelto.IoC.Inject]
    internal RigidbodyLocator Rigidbodies {
        private get {
            return rigidbodyLocator;
        }
        set {
            rigidbodyLocator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal IPlayerValidator PlayerValidator {
        private get {
            return playerValidator;
        }
        set {
            playerValidator = value;
        }
    }

    private Svelto.ECS.IEngineNodeDB GetNodesDb() {
        return this.nodesDb;
    }

    public Svelto.ECS.IEngineNodeDB nodesDB {
        set {
            this.nodesDb = value;
        }
    }

    public NanoBeamTargetingEngine() {
    }

    public void Tick(float deltaTime) {
        bool aiming = false;
        if (this.WeaponState.GetCrosshairType() == CrosshairType.NanoBeam) {
            Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, ComponentsNode2> nodes = this.GetNodesDb().QueryNodes<ComponentsNode2>();
            for (int i = 0; i < nodes.Count; i++) {
                ComponentsNode2 node = nodes[i];
                // !aiming is always true here, because aiming starts false and the loop breaks as
                // soon as it turns true; so the first node that hits an ally decides.
                if (node.health.weaponOwnedByMe && !node.movement.IsSet() && node.equipment.__nd667c9ae13a57f75ef794a59() && !aiming) {
                    aiming = this.IsTargetInBeam(node);
                    if (aiming) {
                        break;
                    }
                }
            }
        }
        // Called on every tick, so the flag is cleared as soon as no node qualifies.
        this.WeaponState.SetIsAiming(aiming);
    }

    private bool IsTargetInBeam(ComponentsNode2 node) {
        // Only the first weapon transform is used, so that array must hold at least one entry.
        Vector3 origin = node.weapons.GetWeaponTransforms()[0].position;
        // The direction is the unnormalized offset from the first weapon transform to the last
        // known target position.
        Vector3 direction = node.stats.GetLastKnownTargetPos() - origin;
        TargetRaycaster.TargetRay ray = new TargetRaycaster.TargetRay();
        ray.Origin = origin;
        ray.Direction = direction;
        ray.MaxDistance = node.abilities.maxRange;
        // A one-slot buffer, so only the first hit is examined.
        HitPoint[] hits = new HitPoint[1];
        TargetRaycaster.TargetQuery query = new TargetRaycaster.TargetQuery();
        query.IdResolver = this.Targets;
        query.TeamChecker = this.Targeting;
        query.IdMapper = this.LinkIndex;
        query.ItemCatalog = this.TargetHandlers;
        // The local player's ID is passed as the query's team, and shields are not skipped.
        query.Team = this.Targeting.GetLocalPlayerId();
        query.SkipShields = false;
        TargetRaycaster.FindTargetDirect(ref ray, ref query, hits, false);
        // The result tells only whether that first hit is an ally.
        return hits[0].HitsAlly;
    }
}
