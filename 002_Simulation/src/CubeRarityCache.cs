/*
 * Builds a per-cube rarity lookup from two service requests started together once dependencies are
 * injected: one lists every cube type, the other gives rarity data keyed by raw uint ids. Each
 * callback creates a RarityEntry for ids it has not seen yet, so the table fills correctly
 * whichever answer arrives first. IsReady becomes true only after both answers have arrived, and
 * GetRarity reads the table with Undefined as the fallback.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CubeRarityCache : IInjectionListener, ICubeRarityCache {
    private Dictionary<CubeTypeID, RarityEntry> _rarities;
    private bool _cubesLoaded;
    private bool _raritiesLoaded;
    private IServiceRequestFactory _requestFactory;

    public CubeRarityCache() {
    }

    // Sets up dependencies.
    void IInjectionListener.OnDependenciesInjected() {
        _rarities = new Dictionary<CubeTypeID, RarityEntry>();
        CubeInfoRequest cubeRequest = RequestFactory.Create<CubeInfoRequest>();
        // Only the cube request has a failure handler; it reports the error and leaves
        // _cubesLoaded false, so IsReady stays false.
        cubeRequest.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(OnCubesLoaded, OnCubesFailed));
        ((IServiceRequest)cubeRequest).Execute();
        CubeRarityRequest rarityRequest = RequestFactory.Create<CubeRarityRequest>();
        rarityRequest.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(OnRaritiesLoaded));
        rarityRequest.Execute();
    }

    // Gets or sets the service request factory.
    [Inject]
    internal IServiceRequestFactory RequestFactory {
        private get {
            return _requestFactory;
        }
        set {
            _requestFactory = value;
        }
    }

    public bool IsReady {
        get {
            return _raritiesLoaded && _cubesLoaded;
        }
    }

    /// <summary>
    /// Ids never seen, and cubes that appear only in the cube list, both give Undefined, because
    /// that is the RarityEntry default.
    /// </summary>
    public Loot.CubeRarity GetRarity(CubeTypeID cubeId) {
        if (_rarities.ContainsKey(cubeId)) {
            return _rarities[cubeId].Rarity;
        }
        return Loot.CubeRarity.Undefined;
    }

    private void OnRaritiesLoaded(ReadOnlyDictionary<uint, CubeRarityData> rarities) {
        _raritiesLoaded = true;
        foreach (KeyValuePair<uint, CubeRarityData> pair in rarities) {
            CubeTypeID cubeId = new CubeTypeID(pair.Key);
            RarityEntry entry;
            // Reuses an entry the cube list may already have made, so there is one entry per id
            // and only its rarity is overwritten.
            if (!_rarities.TryGetValue(cubeId, out entry)) {
                entry = new RarityEntry();
                _rarities[cubeId] = entry;
            }
            entry.Rarity = pair.Value.rarity;
        }
    }

    private void OnCubesLoaded(ReadOnlyDictionary<CubeTypeID, BuildableItemData> cubes) {
        _cubesLoaded = true;
        foreach (KeyValuePair<CubeTypeID, BuildableItemData> pair in cubes) {
            CubeTypeID cubeId = pair.Key;
            RarityEntry entry;
            // Existing entries are left untouched, so a rarity already set by OnRaritiesLoaded is
            // not reset to Undefined.
            if (!_rarities.TryGetValue(cubeId, out entry)) {
                entry = new RarityEntry();
                _rarities[cubeId] = entry;
            }
        }
    }

    private void OnCubesFailed(ServiceBehaviour behaviour) {
        ErrorReporter2.ShowError(behaviour);
    }

    internal sealed class RarityEntry {
        public Loot.CubeRarity Rarity;

        public RarityEntry() {
            Rarity = Loot.CubeRarity.Undefined;
        }
    }
}
