/*
 * Applies per-weapon-category damage bonuses to the local player's weapons. ShieldNode2 nodes are
 * kept only when their owner has weaponOwnedByMe set. The engine listens to the injected view's
 * ScopeTotalDamageChanged event from the moment dependencies are injected until the framework is
 * destroyed. Each event pushes the bonus for each node's category from the level data into that
 * node's damage stats, so the bonuses always reflect the latest event.
 */
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;

internal sealed class OverclockerDamageEngine: IWaitForFrameworkDestruction, IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>
{
    private IOverclockerView _player;
    /// <summary>
    /// Holds only nodes owned by the local player; removal swaps entries out of order, so positions
    /// carry no meaning.
    /// </summary>
    private readonly FasterList<ShieldNode2> _nodes = new FasterList<ShieldNode2>();
    
    void IInjectionListener.OnDependenciesInjected()
    {
        // Runs after injection, so OverclockerSource is already set here; the matching unsubscribe
        // happens on framework destruction.
        OverclockerSource.ScopeTotalDamageChanged += OnScopeTotalDamageChanged;
    }
    
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        OverclockerSource.ScopeTotalDamageChanged -= OnScopeTotalDamageChanged;
    }
    
    [Inject]
    public IOverclockerView OverclockerSource
    {
        private get { return _player; }
        set { _player = value; }
    }

    public System.Type[] AcceptedNodes()
    {
        return new [] { typeof(ShieldNode2) };
    }
    
    public void Add(INode node)
    {
        // The cast relies on AcceptedNodes delivering only ShieldNode2. The ownership check
        // matches the one in Remove, so Remove only looks for nodes that were actually added.
        var frenzyApplierNode = node as ShieldNode2;
        if (frenzyApplierNode.Owner.weaponOwnedByMe)
        {
            _nodes.Add(frenzyApplierNode);
        }
    }
    
    public void Remove(INode node)
    {
        var frenzyApplierNode = node as ShieldNode2;
        if (frenzyApplierNode.Owner.weaponOwnedByMe)
        {
            _nodes.UnorderredRemove(frenzyApplierNode);
        }
    }
    
    void OnScopeTotalDamageChanged(int scopeLevel, uint totalLevel, OverclockerLevelData data)
    {
        // Only the level data is read; the two level numbers do not affect the bonus.
        var aeroflakDamage = data.aeroflakDamage;
        var laserDamage = data.laserDamage;
        var nanoDamage = data.nanoDamage;
        var plasmaDamage = data.plasmaDamage;
        var railDamage = data.railDamage;
        var rocketDamage = data.rocketDamage;
        var teslaDamage = data.teslaDamage;
        var ionDamage = data.ionDistorterDamage;
        var chaingunDamage = data.chaingunDamage;

        for (int i = 0; i < _nodes.Count; i++)
        {
            var frenzyApplierNode = _nodes[i];
            // Seeker and RocketLauncher share the rocket bonus; categories not listed keep
            // whatever bonus they already had.
            switch (frenzyApplierNode.Weapon.GetItemCategory())
            {
                case ItemCategory.Aeroflak:
                    frenzyApplierNode.Damage.SetDamageBonus(aeroflakDamage);
                    break;
                case ItemCategory.LaserCannon:
                    frenzyApplierNode.Damage.SetDamageBonus(laserDamage);
                    break;
                case ItemCategory.NanoBeam:
                    frenzyApplierNode.Damage.SetDamageBonus(nanoDamage);
                    break;
                case ItemCategory.PlasmaCannon:
                    frenzyApplierNode.Damage.SetDamageBonus(plasmaDamage);
                    break;
                case ItemCategory.RailGun:
                    frenzyApplierNode.Damage.SetDamageBonus(railDamage);
                    break;
                case ItemCategory.Seeker:
                case ItemCategory.RocketLauncher:
                    frenzyApplierNode.Damage.SetDamageBonus(rocketDamage);
                    break;
                case ItemCategory.TeslaRam:
                    frenzyApplierNode.Damage.SetDamageBonus(teslaDamage);
                    break;
                case ItemCategory.Ion:
                    frenzyApplierNode.Damage.SetDamageBonus(ionDamage);
                    break;
                case ItemCategory.Chaingun:
                    frenzyApplierNode.Damage.SetDamageBonus(chaingunDamage);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Sets the same bonus value on every entry of the list.
    /// </summary>
    void AddBehavior(FasterList<DamageStats> bvrs, float v)
    {
        for (var i = 0; i < bvrs.Count; i++)
        {
            bvrs[i].SetDamageBonus(v);
        }
    }
}
