/*
 * Listens for radar removal notifications and sends a first-radar-detection request to the network
 * for a ghost id. The request goes out only when the radar belongs to the local player, the
 * detected player's jammer is off, and the ghost id isn't marked ignored. The pending set lets at
 * most one request per ghost id go out until ClearPendingRadar releases that id.
 */
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;

internal sealed class RadarDetectionTracker : IWaitForFrameworkDestruction, IInjectionListener
{
      [Inject]
      internal IEventDispatcher NetworkSender { private get; set; }

      [Inject]
      internal RadarTracker RadarLookup { private get; set; }

      [Inject]
      internal EnemyRadarNotifier RadarEvents { private get; set; }

      [Inject]
      internal TargetingService TeamResolver { private get; set; }

      [Inject]
      internal TargetLinkIndex TargetIdResolver { private get; set; }

      /// <summary>
      /// Created in OnDependenciesInjected, so ClearPendingRadar called before injection would
      /// dereference null.
      /// </summary>
      System.Collections.Generic.HashSet<int> _pendingDetections;
      /// <summary>
      /// OnRadarDetection checks this set with ghost ids, so ids passed to MarkIgnored are matched
      /// against ghost ids.
      /// </summary>
      readonly System.Collections.Generic.HashSet<int> _ignoredTargets = new System.Collections.Generic.HashSet<int>();
    public RadarDetectionTracker() {}

    public void OnFrameworkDestroyed()
    {
        RadarEvents.UnsubscribeRemoved (new System.Action<int, CubeEnemyRadar>(OnRadarDetection));
    }

    public void OnDependenciesInjected()
    {
        _pendingDetections = new System.Collections.Generic.HashSet<int>();
        RadarEvents.SubscribeRemoved(new System.Action<int, CubeEnemyRadar>(OnRadarDetection));
    }

    public void ClearPendingRadar (int ghostId)
    {
        _pendingDetections.Remove (ghostId);
    }

    public void MarkIgnored (int playerId)
    {
        _ignoredTargets.Add (playerId);
    }

    public void UnmarkIgnored (int playerId)
    {
        _ignoredTargets.Remove (playerId);
    }

    void OnRadarDetection (int ghostId, CubeEnemyRadar radarObj)
    {
        int playerId = TargetIdResolver.GetSecondaryValue (TargetType.Player, ghostId);
        if (RadarLookup.IsJammerActive(playerId) == false && TeamResolver.IsMe (TargetType.Player, radarObj.ownerPlayerId) && _ignoredTargets.Contains (ghostId) == false)
            HandleRadarDetection (ghostId);
    }
    
    void HandleRadarDetection (int ghostId)
    {
        // HashSet.Add returns false for an id that is already pending, so repeated detections send
        // nothing.
        if (_pendingDetections.Add (ghostId))
            RequestFirstTimeRadarDetection (ghostId);
    }

    void RequestFirstTimeRadarDetection (int ghostId)
    {
        OwnerIdMessage firstTimeRadarDetection = new OwnerIdMessage (ghostId);

        NetworkSender.SendEvent (NetworkEvent.RequestFirstRadarDetection, firstTimeRadarDetection);
    }

}
