/// <summary>
/// Holds one dictionary, keyed by int, of uint-to-uint maps, reachable only through the explicit
/// IHealedCubesBonusComponent property. The same instance is returned every time, so callers change
/// it in place.
/// </summary>
internal sealed class ReloadComponent : Simulation.SinglePlayer.IHealedCubesBonusComponent
{
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> _cachedDestroyedCubes = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>>();

    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> Simulation.SinglePlayer.IHealedCubesBonusComponent.cachedDestroyedCubes
    {
        get
        {
            return this._cachedDestroyedCubes;
        }
    }
}
