/*
 * Draws one marker per owner at the point that owner's weapon is aiming at. StatsNode entries are
 * grouped by owner id, and the first one for an owner creates that owner's marker from a local,
 * ally or enemy prefab. An activation event makes a node the active one for its owner and shows
 * the marker. A TargetingNode deactivation event, or removal of the active node, hides it. Each
 * tick casts a ray from the active node's current muzzle toward its aim point, limited to its max
 * range, and places the marker at the hit, hiding it when nothing is hit.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TargetMarkerEngine : IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>, ITickable, ITickableBase {
    private IRailStateGraphics _graphics;
    private Transform _cameraTransform;
    private TargetLinkIndex _targetSelector;
    private TargetingService _targetVisibility;
    private TargetRegistry _physicsRules;
    private TargetHandlerRegistry _geometry;
    private Dictionary<int, Dictionary<int, StatsNode>> _nodesByOwner = new Dictionary<int, Dictionary<int, StatsNode>>();
    private Dictionary<int, MarkerView> _markers = new Dictionary<int, MarkerView>();
    private Dictionary<int, StatsNode> _activeNodes = new Dictionary<int, StatsNode>();

    public TargetMarkerEngine() {
    }

    // Sets up dependencies.
    void IInjectionListener.OnDependenciesInjected() {
        // The loaded prefab must carry a RailStateGraphicsData component, because it supplies the
        // marker prefabs and the fade distance used later.
        GameObject graphicsObject = Resources.Load<GameObject>(ObfuscatedStrings.GetString(1517137151));
        _graphics = graphicsObject.GetComponent<RailStateGraphicsData>();
    }

    // Gets or sets the target selector.
    [Inject]
    public TargetLinkIndex TargetSelector {
        private get {
            return _targetSelector;
        }
        set {
            _targetSelector = value;
        }
    }

    // Gets or sets the target visibility service.
    [Inject]
    public TargetingService TargetVisibility {
        private get {
            return _targetVisibility;
        }
        set {
            _targetVisibility = value;
        }
    }

    // Gets or sets the physics rules.
    [Inject]
    public TargetRegistry PhysicsRules {
        private get {
            return _physicsRules;
        }
        set {
            _physicsRules = value;
        }
    }

    // Gets or sets the geometry.
    [Inject]
    public TargetHandlerRegistry Geometry {
        private get {
            return _geometry;
        }
        set {
            _geometry = value;
        }
    }

    // Gets types of nodes accepted by the engine.
    public Type[] AcceptedNodes() {
        return new Type[] { typeof(StatsNode), typeof(TargetingNode) };
    }

    // Adds a node to the engine.
    public void Add(INode obj) {
        if (obj is StatsNode) {
            StatsNode node = obj as StatsNode;
            node.activationComponent.GetDispatcher().subscribers += OnActivated;
            int ownerId = node.ownerComponent.GetOwnerId();
            Dictionary<int, StatsNode> nodes;
            if (!_nodesByOwner.TryGetValue(ownerId, out nodes)) {
                nodes = new Dictionary<int, StatsNode>();
                _nodesByOwner[ownerId] = nodes;
            }
            // Indexer assignment rather than Add, so re-adding a node with the same ID replaces it
            // instead of throwing.
            nodes[node.ID] = node;
            // CreateMarker returns early when the owner already has a marker, so all weapons of
            // one owner share a single marker.
            CreateMarker(ownerId);
        } else if (obj is TargetingNode) {
            TargetingNode targetingNode = obj as TargetingNode;
            targetingNode.deactivationComponent.GetDispatcher().subscribers += OnDeactivated;
        }
    }

    // Removes a node from the engine.
    public void Remove(INode obj) {
        if (obj is StatsNode) {
            StatsNode node = obj as StatsNode;
            node.activationComponent.GetDispatcher().subscribers -= OnActivated;
            int ownerId = node.ownerComponent.GetOwnerId();
            Dictionary<int, StatsNode> nodes;
            if (_nodesByOwner.TryGetValue(ownerId, out nodes)) {
                // The marker object is kept. It is only hidden, and only when the removed node is
                // the one currently shown for its owner.
                nodes.Remove(node.ID);
            }
            StatsNode active;
            if (_activeNodes.TryGetValue(ownerId, out active) && active == node) {
                HideMarker(ownerId);
            }
        } else if (obj is TargetingNode) {
            TargetingNode targetingNode = obj as TargetingNode;
            targetingNode.deactivationComponent.GetDispatcher().subscribers -= OnDeactivated;
        }
    }

    // Handles update logic.
    public void Tick(float deltaTime) {
        // Camera.main is looked up on the first tick and cached; UpdateMarker uses its position as
        // the marker's up direction.
        if (_cameraTransform == null) {
            _cameraTransform = Camera.main.transform;
        }
        // Every owner with an active node is refreshed each frame, so its marker follows the aim
        // point continuously.
        foreach (KeyValuePair<int, StatsNode> pair in _activeNodes) {
            UpdateMarker(pair.Key, pair.Value);
        }
    }

    private void CreateMarker(int ownerId) {
        if (!_markers.ContainsKey(ownerId)) {
            // The owner id is mapped to a player target id before the local, ally or enemy check,
            // and the marker kind is fixed at creation.
            int targetId = TargetSelector.GetValue(TargetType.Player, ownerId);
            if (TargetVisibility.IsMe(TargetType.Player, targetId)) {
                // The local marker view has no Material, while ally and enemy views keep their
                // child renderer's material for UpdateFade.
                _markers[ownerId] = new MarkerView { Marker = UnityEngine.Object.Instantiate(_graphics.GetLocalMarkerPrefab()).transform };
            } else {
                GameObject marker;
                if (TargetVisibility.IsAlly(TargetType.Player, targetId)) {
                    marker = UnityEngine.Object.Instantiate(_graphics.GetAllyMarkerPrefab());
                } else {
                    marker = UnityEngine.Object.Instantiate(_graphics.GetEnemyMarkerPrefab());
                }
                _markers[ownerId] = new MarkerView { Marker = marker.transform, Material = marker.GetComponentInChildren<Renderer>().material };
            }
        }
    }

    private void OnActivated(ChunkState state, int nodeId) {
        int ownerId = state.ownerId;
        // The node must already be indexed under this owner; otherwise the lookup throws
        // KeyNotFoundException.
        ShowMarker(ownerId, _nodesByOwner[ownerId][nodeId]);
    }

    private void OnDeactivated(ChunkState state, int nodeId) {
        int ownerId = state.ownerId;
        // Hides by owner only, whichever of that owner's nodes was active.
        HideMarker(ownerId);
    }

    private void ShowMarker(int ownerId, StatsNode node) {
        // The node is recorded as active first, so Tick keeps updating it from now on.
        _activeNodes[ownerId] = node;
        UpdateMarker(ownerId, node);
        Transform marker = _markers[ownerId].Marker;
        // Unity's null check also catches a marker whose GameObject has been destroyed.
        if (marker != null) {
            marker.gameObject.SetActive(true);
        }
    }

    private void HideMarker(int ownerId) {
        _activeNodes.Remove(ownerId);
        MarkerView view;
        if (_markers.TryGetValue(ownerId, out view)) {
            Transform marker = view.Marker;
            if (marker != null) {
                marker.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateMarker(int ownerId, StatsNode node) {
        MarkerView view = _markers[ownerId];
        Transform marker = view.Marker;
        if (marker == null) {
            return;
        }
        Vector3 position, normal, origin;
        // The marker shows only while the node's transform exists and is active in the hierarchy,
        // and the ray hits something.
        if (node.transformComponent.T != null && node.transformComponent.T.gameObject.activeInHierarchy && TryFindTarget(node, out position, out normal, out origin)) {
            marker.gameObject.SetActive(true);
            marker.position = position;
            // An active owner component aligns the marker with the hit surface normal. Otherwise
            // the marker faces the weapon transform and fades with distance from the muzzle. In
            // both cases the direction to the camera is used as up.
            if (node.ownerComponent.IsActive()) {
                marker.LookAt(position + normal, _cameraTransform.position - position);
            } else {
                marker.LookAt(node.transformComponent.T, _cameraTransform.position - position);
                UpdateFade(view.Material, Vector3.Distance(position, origin), node.rangeComponent.maxRange);
            }
        } else {
            marker.gameObject.SetActive(false);
        }
    }

    private bool TryFindTarget(StatsNode node, out Vector3 position, out Vector3 normal, out Vector3 origin) {
        TargetRaycaster.TargetRay ray = new TargetRaycaster.TargetRay();
        // The ray starts at the currently active muzzle and points at the aim point. Its length is
        // capped by the weapon's max range, not by the distance to the aim point.
        Transform muzzle = node.muzzleComponent.GetMuzzles()[node.muzzleComponent.GetActiveIndex()];
        origin = muzzle.position;
        ray.Origin = origin;
        ray.Direction = (node.aimComponent.GetAimData().aimPoint - origin).normalized;
        ray.MaxDistance = node.rangeComponent.maxRange;
        TargetRaycaster.TargetQuery query = new TargetRaycaster.TargetQuery();
        query.IdResolver = PhysicsRules;
        query.TeamChecker = TargetVisibility;
        query.IdMapper = TargetSelector;
        query.ItemCatalog = Geometry;
        if (node.ownerComponent.UsesSecondaryTag()) {
            query.Tag = TargetRaycaster.SecondaryTag;
        } else {
            query.Tag = TargetRaycaster.PrimaryTag;
        }
        query.Team = node.ownerComponent.GetTeam();
        query.SkipShields = false;
        HitPoint hit = new HitPoint();
        // The normal starts as up, so if the hit leaves it unset, LookAt still receives a usable
        // direction.
        hit.normal = Vector3.up;
        bool found = TargetRaycaster.FindTargetDirect(ref ray, ref query, ref hit);
        // Both outputs are assigned even when nothing is found; UpdateMarker reads them only when
        // this returns true.
        position = hit.point;
        normal = hit.normal;
        return found;
    }

    /// <summary>
    /// Picks a vertical texture offset: 1 at or beyond maxRange, 0 from twice the fade distance up
    /// to maxRange, and a value rising from -1 toward 0 below that. With fade distance 5 and
    /// maxRange 50, distance 2 gives 2/10 - 1 = -0.8, distance 20 gives 0, and distance 60 gives 1.
    /// </summary>
    private void UpdateFade(Material material, float distance, float maxRange) {
        float offset = 1f;
        if (distance < maxRange) {
            if (distance < _graphics.GetFadeDistance() * 2f) {
                offset = distance / (_graphics.GetFadeDistance() * 2f) - 1f;
            } else {
                offset = 0f;
            }
        }
        material.mainTextureOffset = new Vector2(0f, offset);
    }
}
