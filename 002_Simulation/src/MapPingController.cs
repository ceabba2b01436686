/*
 * Turns mouse-axis input into map pings. OnInput arms a ping when a button is pressed, recording
 * the screen position and a ping type from the button. On release it checks whether that position
 * lay over the minimap. Off the minimap it raycasts from the main camera into the scene; on the
 * minimap it maps the pixel to world X/Z between two corner transforms and casts down for the
 * height. Either path builds a ping prefab, labels it with the local player's name, raises a local
 * ping event, posts a sound and sends a network event. Pings from the broadcaster are shown the
 * same way but are not re-sent.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Engine that handles the Ping system logic on receiving PingInput updates.
/// </summary>
sealed class MapPingController : IEngine, IInjectionListener
{
    /// <summary>
    /// Screen position from the frame the ping was armed; the release path uses this and not the
    /// current mouse position.
    /// </summary>
    private Vector3 _downPosition;

    /// <summary>
    /// Type chosen by the button that armed the ping; it is used only when the selector view
    /// reports UNKNOWN.
    /// </summary>
    private PingType _pingTypeForVisuals = PingType.UNKNOWN;

    /// <summary>
    /// World-space corner set by SetMinimapWorldCorners; SentGameEvent interpolates between this
    /// and the bottom-right corner and dereferences both, so they must be set first.
    /// </summary>
    private Transform _worldToMiniMapWorldTopLeftPoint;

    private Transform _worldToMiniMapWorldBottomRightPoint;

    /// <summary>
    /// True while a ping button is held; it stops later frames from re-arming and marks that a
    /// release should dispatch.
    /// </summary>
    private bool _switchedOn;

    // Pronouncements
    private readonly string[] PRONOUNCEMENT_BACKEND = new string[3];

    private MinimapView2 _minimapView;

    private PingSelectorView _pingTypeObserverComponent;

    private cgd _pingPrefabObserverComponent;

    /// <summary>
    /// A release dispatches only when this timer's GetElapsedTime is zero or less; otherwise the
    /// armed ping is dropped.
    /// </summary>
    private CooldownTimer _cooldownTimer;

    [Inject]
    TargetingService targetingService { get; set; }

    [Inject]
    NameRegistry nameRegistry { get; set; }

    [Inject]
    TransformChangeEvent transformChangeEvent { get; set; }

    [Inject]
    GameObjectPool gameObjectPool { get; set; }
  
    [Inject]
    Svelto.Factories.IGameObjectFactory gameObjectFactory { get; set; }

    [Inject]
    PingEventSource pingEventSource { get; set; }

    [Inject]
    IEventDispatcher eventDispatcher { get; set; }

    [Inject]
    PingBroadcaster pingBroadcaster { get; set; }

    public MapPingController()
    {
        // The three entries are sound event names, looked up by the integer value of the ping type
        // whenever a ping is shown.
        PRONOUNCEMENT_BACKEND[0] = ObfuscatedStrings.GetString(1517138552);
        PRONOUNCEMENT_BACKEND[1] = ObfuscatedStrings.GetString(1517138531);
        PRONOUNCEMENT_BACKEND[2] = ObfuscatedStrings.GetString(1517138503);
    }

    /// <summary>
    /// Both subscriptions are made once, after injection, because they use injected services.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        transformChangeEvent.AddHandler(new Action<Transform, Transform>(SetMinimapWorldCorners));
        // Pings from the broadcaster carry position, type and player id; unlike local pings they
        // are not sent as a network event.
        pingBroadcaster.AddPingHandler(new Action<Vector3, PingType, int>((Vector3 position, PingType pingType, int playerId) =>
        {
            // The prefab is found by ping type on the cgd component and built by name, so that
            // component must already have been added.
            GameObject go = gameObjectFactory.Build(_pingPrefabObserverComponent.GetPingPrefabOfType(pingType).name);

            go.transform.position = position;
            go.GetComponent<MapPingComponent>().SetMapPingLabel(nameRegistry.GetName(playerId));

            pingEventSource.RaisePing(go, pingType, playerId);

            Fabric.EventManager.Instance.PostEvent(PRONOUNCEMENT_BACKEND[(int)pingType], Fabric.EventAction.PlaySound);
        }));
    }

    /// <summary>
    /// Lists the component types this engine expects to receive through Add and Remove.
    /// </summary>
    public System.Type[] AcceptedComponents()
    {
        return new[]
        {
            typeof(MinimapView2),
            typeof(StatusSource),
            typeof(PingSelectorView),
            typeof(cgd),
            typeof(CooldownTimer)
        };
    }

    /// <summary>
    /// A StatusSource is not stored but feeds OnInput. The other types are kept one each, and a
    /// later Add of the same type replaces the earlier one.
    /// </summary>
    public void Add(IComponent obj)
    {
        if (obj is StatusSource)
            (obj as StatusSource).AddInputListener(new Action<CharacterInputArgs>(OnInput));
        else if (obj is MinimapView2)
            _minimapView = obj as MinimapView2;
        else if (obj is PingSelectorView)
            _pingTypeObserverComponent = obj as PingSelectorView;
        else if (obj is cgd)
            _pingPrefabObserverComponent = obj as cgd;
        else if (obj is CooldownTimer)
            _cooldownTimer = obj as CooldownTimer;
    }

    public void Remove(IComponent obj)
    {
        if (obj is StatusSource)
            (obj as StatusSource).RemoveInputListener(new Action<CharacterInputArgs>(OnInput));
        else if (obj is MinimapView2)
            _minimapView = null;
        else if (obj is PingSelectorView)
            _pingTypeObserverComponent = null;
        else if (obj is cgd)
            _pingPrefabObserverComponent = null;
        else if (obj is CooldownTimer)
            _cooldownTimer = null;
    }

    void OnInput(CharacterInputArgs entityComponentData)
    {
        // Indices 16, 17 and 18 are read as three separate buttons; any value above zero counts as
        // held.
        float upMouse = entityComponentData.axisValues[16];
        float rightMouse = entityComponentData.axisValues[17];
        float leftMouse = entityComponentData.axisValues[18];

        // Pinging needs the minimap to report both an active ping context and that pinging is
        // allowed; otherwise a held ping is cancelled below.
        if (_minimapView.GetIsPingContextActive() && _minimapView.GetCanPing())
        {
            // The first positive axis in this order wins: up gives DANGER, right gives MOVE_HERE,
            // left gives GOING_HERE. Once armed, held frames keep the first type and position.
            if (upMouse > 0)
            {
                if (!_switchedOn)
                {
                    _pingTypeForVisuals = PingType.DANGER;
                    _switchedOn = true;
                    _downPosition = Input.mousePosition;
                }
            }
            else if (rightMouse > 0)
            {
                if (!_switchedOn)
                {
                    _pingTypeForVisuals = PingType.MOVE_HERE;
                    _switchedOn = true;
                    _downPosition = Input.mousePosition;
                }
            }
            else if (leftMouse > 0)
            {
                if (!_switchedOn)
                {
                    _pingTypeForVisuals = PingType.GOING_HERE;
                    _switchedOn = true;
                    _downPosition = Input.mousePosition;
                }
            }
            else if (_switchedOn &&
                     _cooldownTimer.GetElapsedTime() <= 0)
            {
                _switchedOn = false;

                // The choice is made from the position at press time, so dragging onto or off the
                // minimap before release does not change the path.
                if (IsOutsideMiniMap(_downPosition))
                    DispatchMapPing();
                else
                    DispatchMinimapPing();
            }
            else
                _switchedOn = false;
        }
        else if (_switchedOn)
        {
            // Losing the ping context while a button is held cancels the ping without dispatching
            // it.
            _switchedOn = false;
        }
    }

    void DispatchMinimapPing()
    {
        SentGameEvent();
    }

    void SentGameEvent()
    {
        // The x coordinate is mirrored from the right screen edge. Example: width 1920, press x
        // 1800 and offset.x 10 give 130; press y 100 and offset.y 10 give 90.
        var scaledMiniMapHalfSize = _minimapView.GetScaledHalfMapSize();
        var offset = _minimapView.GetPixelOffset();
        var invertedMousePosition = new Vector3(Screen.width - _downPosition.x + offset.x, _downPosition.y - offset.y, _downPosition.z);

        // Ratios are taken over the full minimap size. With a half size of 100, ratioX = 130/200 =
        // 0.65 and ratioZ = 90/200 = 0.45.
        float ratioX = invertedMousePosition.x / (scaledMiniMapHalfSize * 2f);
        float ratioZ = invertedMousePosition.y / (scaledMiniMapHalfSize * 2f);

        Vector3 topLeft = _worldToMiniMapWorldTopLeftPoint.position;
        Vector3 bottomRight = _worldToMiniMapWorldBottomRightPoint.position;

        // Linear interpolation between the corners. With topLeft.x 0 and bottomRight.x -400,
        // worldX = -400 * 0.65 + 0 = -260.
        float worldX = (bottomRight.x - topLeft.x) * ratioX + topLeft.x;
        float worldZ = (bottomRight.z - topLeft.z) * ratioZ + topLeft.z;

        // Bits 16 and 17 are set, so only colliders on those two layers give the height.
        int layerMask = 1 << 16;
        layerMask += 1 << 17;

        RaycastHit hit;
        // The ray starts one million units up and points straight down, so any terrain below that
        // height on those layers can be hit.
        Ray ray = new Ray(new Vector3(worldX, 1000000f, worldZ), Vector3.down);
        Physics.Raycast(ray, out hit, 1000000f, layerMask);

        var pointInWorldPosition = new Vector3(worldX, hit.point.y, worldZ);

        // Accepts only points strictly inside the corner box. This assumes topLeft.x >
        // bottomRight.x and topLeft.z < bottomRight.z; points outside or on the edge are dropped
        // without a sound or an event.
        if (pointInWorldPosition.x < topLeft.x && pointInWorldPosition.x > bottomRight.x &&
            pointInWorldPosition.z > topLeft.z && pointInWorldPosition.z < bottomRight.z)
        {
            // The selector view's choice overrides the button type; UNKNOWN means nothing is
            // selected.
            PingType finalPingType = _pingTypeObserverComponent.GetSelectedPingType();
            if (finalPingType == PingType.UNKNOWN)
                finalPingType = _pingTypeForVisuals;

            GameObject go = gameObjectFactory.Build(_pingPrefabObserverComponent.GetPingPrefabOfType(finalPingType).name);

            go.transform.position = pointInWorldPosition;
            go.GetComponent<MapPingComponent>().SetMapPingLabel(nameRegistry.GetName(targetingService.GetLocalPlayerId()));

            pingEventSource.RaisePing(go, finalPingType, targetingService.GetLocalPlayerId());

            Fabric.EventManager.Instance.PostEvent(PRONOUNCEMENT_BACKEND[(int)finalPingType], Fabric.EventAction.PlaySound);

            // this is a net-event
            eventDispatcher.SendEvent(Network.Events.NetworkEvent.MapPingEvent,
                new ActionData(targetingService.GetLocalPlayerId(), targetingService.GetTeam(TargetType.Player, targetingService.GetLocalPlayerId()), finalPingType, pointInWorldPosition));
        }
    }

    /// <summary>
    /// Casts from the main camera through the press position for up to 1000 units. A hit on the
    /// connector layer is ignored with no feedback, and a complete miss only posts a separate
    /// sound.
    /// </summary>
    void DispatchMapPing()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(_downPosition);
        if (Physics.Raycast(ray, out hit, 1000f, LayerMasks.ConnectorContactMask))
        {
            if (hit.transform.gameObject.layer != LayerMasks.ConnectorLayerIndex)
            {
                PingType finalPingType = _pingTypeObserverComponent.GetSelectedPingType();

                if (finalPingType == PingType.UNKNOWN)
                    finalPingType = _pingTypeForVisuals;
                
                GameObject prefabs = gameObjectFactory.Build(_pingPrefabObserverComponent.GetPingPrefabOfType(finalPingType).name);

                // The ping sits exactly at the surface hit point, unlike the minimap path, which
                // rebuilds the position from X/Z plus the hit height.
                prefabs.transform.position = hit.point;
                
                prefabs.GetComponent<MapPingComponent>().SetMapPingLabel(nameRegistry.GetName(targetingService.GetLocalPlayerId()));
                
                pingEventSource.RaisePing(prefabs, finalPingType, targetingService.GetLocalPlayerId());
                
                Fabric.EventManager.Instance.PostEvent(PRONOUNCEMENT_BACKEND[(int) finalPingType], Fabric.EventAction.PlaySound);

                eventDispatcher.SendEvent(Network.Events.NetworkEvent.MapPingEvent,
                    new ActionData(targetingService.GetLocalPlayerId(), targetingService.GetTeam(TargetType.Player, targetingService.GetLocalPlayerId()), finalPingType,
                        hit.point));
            }
        }
        else
            Fabric.EventManager.Instance.PostEvent(
                ObfuscatedStrings.GetString(1517138451),
                Fabric.EventAction.PlaySound);
    }

    /// <summary>
    /// Checks if the position lies outside the minimap area
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    bool IsOutsideMiniMap(Vector3 position)
    {
        // Uses the same mirrored transform as SentGameEvent; with a half size of 100 the earlier
        // example (130, 90) is inside because neither value exceeds 200.
        var scaledMiniMapHalfSize = _minimapView.GetScaledHalfMapSize();

        var offset = _minimapView.GetPixelOffset();
        var invertedMousePosition = new Vector3(Screen.width - position.x + offset.x, position.y - offset.y, position.z);

        return invertedMousePosition.x > (scaledMiniMapHalfSize * 2.0f) || invertedMousePosition.y > (scaledMiniMapHalfSize * 2.0f);
    }

    /// <summary>
    /// Handler for transformChangeEvent: the first transform is stored as the top-left corner and
    /// the second as the bottom-right.
    /// </summary>
    void SetMinimapWorldCorners(Transform wp, Transform wq)
    {
        _worldToMiniMapWorldTopLeftPoint = wp;
        _worldToMiniMapWorldBottomRightPoint = wq;
    }
}
