/*
 * Heals the local player's machine while it stands inside the healer's shield volume. Tick picks
 * an active local player, tests the volume, fires enter and exit listeners and audio on
 * transitions, and builds up shield time while the healer is active and the player can be healed.
 * Once more than half a second of frame time has passed, any shield time collected becomes a cube
 * count from the service-loaded heal rate, and the resulting targets go out in a
 * FusionTowerCommand2. Components arrive through Add and Remove.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed partial class FusionShieldEngine : IWaitForFrameworkInitialization, IEngine, IInjectionListener, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    readonly FasterList<PlayerComponent> _players = new FasterList<PlayerComponent>();
    PlayerComponent _localPlayer;
    HealerComponent _healer;

    /// <summary>
    /// Multiplied by seconds spent in the shield to give the number of cubes to heal; 1000 until
    /// the service answer replaces it.
    /// </summary>
    uint _healRate            = 1000;
    float _timeInShield         = 0;
    float _elapsedTime          = 0;
    /// <summary>
    /// Starting true means a player who begins outside triggers one exit on the first tick.
    /// </summary>
    bool _wasInShield = true;

    /// <summary>
    /// Reused on every collection and passed by ref to wan.
    /// </summary>
    Dictionary<Block, int>       _healedCubes = new Dictionary<Block, int>();
    readonly List<HitTarget> _hitTargets = new List<HitTarget>();
    Action _onShieldEnter     = delegate { };
    Action _onShieldExit      = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnShieldEnter( System.Action listener )
    {
        _onShieldEnter += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnShieldEnter( System.Action listener )
    {
        _onShieldEnter -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnShieldExit( System.Action listener )
    {
        _onShieldExit += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnShieldExit( System.Action listener )
    {
        _onShieldExit -= listener;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        EventDispatcher.AddStepSkippedListener(OnSlotDataReceived);
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestHealRate();
    }

    [Inject] internal IPlayerValidator TargetRegistry { private get; set; }
    [Inject] internal ActiveTargetChecker TargetStatusProvider { private get; set; }
    [Inject] internal TargetLinkIndex TargetIdProvider { private get; set; }
    [Inject] internal TargetHandlerRegistry TargetCatalog { private get; set; }
    [Inject] internal CommandBuilder CommandBuilder { private get; set; }

    [Inject] internal IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject] internal TutorialEventHub EventDispatcher { private get; set; }

    [Inject] internal GameObjectPool ObjectPool { private get; set; }

    [Inject] internal ConfigService ConfigProvider { private get; set; }

    void RequestHealRate()
    {
        RadiusRequest answer = ServiceRequestFactory.Create<RadiusRequest>();

        // A failed request goes to ErrorReporter2, and the default rate stays in place.
        answer.SetAnswer(new ServiceAnswer<TimedEventInfo>(OnHealRateLoaded, behaviour => ErrorReporter2.ShowError(behaviour)));

        answer.Execute();
    }

    /// <summary>
    /// When a step-skipped event names the local player, the flag is set to the actual shield
    /// state, so the next tick sees no transition.
    /// </summary>
    void OnSlotDataReceived(SlotData slot)
    {
        if (_localPlayer == null || _healer == null)
            return;

        if (_localPlayer.GetPlayerId() == slot.id)
        {
            _wasInShield = IsInsideShield(_localPlayer, _healer);
        }
    }

    public Type[] AcceptedComponents()
    {
        return new Type[]
        {
            typeof(HealerComponent),
            typeof(PlayerComponent)
        };
    }

    /// <summary>
    /// A new HealerComponent replaces any earlier one. Only the first player becomes local here;
    /// later changes come from RefreshLocalPlayer.
    /// </summary>
    public void Add(IComponent component)
    {
        if (component is HealerComponent)
        {
            _healer = (component as HealerComponent);
            _healer.InitHealer();
        }
        else if (component is PlayerComponent)
        {
            PlayerComponent player = (component as PlayerComponent);
            
            if (_localPlayer == null)
                _localPlayer = player;

            this._players.Add(player);
        }
    }

    public void Remove(IComponent component)
    {
        if (component is HealerComponent)
        {
            _healer = null;
        }
        else if (component is PlayerComponent)
        {
            PlayerComponent player = (component as PlayerComponent);

            _players.Remove(player);

            if (_localPlayer == player)
                _localPlayer = null;
        }
    }

    public void Tick(float deltaTime)
    {
        RefreshLocalPlayer();

        if (_localPlayer == null || _healer == null)
			return;

        // Elapsed time grows whatever the shield state, so the half-second window always closes.
        _elapsedTime += deltaTime;

        if (IsInsideShield(_localPlayer, _healer))
        {
            if(!_wasInShield)
                EnterShield();
            //energy shield active :
            if (_healer.IsActive() == true && CanBeHealed(_localPlayer))
            {
                _timeInShield += deltaTime;
            }
        }
        else
        {
            if (_wasInShield)
                ExitShield();
        }
        // At 60 fps the window closes after about 31 frames. If 0.4 s of that was healable at rate
        // 1000, ceil(400) gives 400 cubes.
        if (_elapsedTime > 0.5f)
        {
            if (_timeInShield > 0)
            {
                CollectHealedCubes();
                SendHeal();
            }

            // Timers reset even when nothing was healed, so shield time never carries into the
            // next window.
            ResetTimers();
        }
    }

    void ExitShield()
    {
        // Listeners fire on every exit, but the sound plays only while the healer is active.
        _onShieldExit();
        _wasInShield = false;

        if(_healer.IsActive())
        {
            UnityEngine.GameObject player = ajvy();
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.FusionShieldExit), player);
        }
    }

    GameObject ajvy()
    {
        return _localPlayer.GetRigidbody().gameObject;
    }

    void EnterShield()
    {
        _onShieldEnter();
        _wasInShield = true;

        if (_healer.IsActive())
        {
            GameObject p = ajvy();
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.FusionShieldEnter), p);
        }
    }

    public bool IsInShieldRange()
    {
        return IsInsideShield(_localPlayer, _healer);
    }
    
    bool CanBeHealed(PlayerComponent player)
    {
        int playerId = player.GetPlayerId();
        // Ammo is checked against the secondary id, while the active state is checked against the
        // player id.
        int targetId = TargetIdProvider.GetSecondaryValue(TargetType.Player, playerId);

        return TargetStatusProvider.IsActive(TargetType.Player, playerId) &&
               TargetRegistry.HasAmmo(TargetType.Player, targetId);
    }

    /// <summary>
    /// Inside means within the vertical cylinder, measured horizontally only, and within every
    /// sphere. hul is compared with the squared distance: an offset of (3, 0, 4) has 25, which is
    /// outside when hul is 16. A healer with no sphere array counts as outside.
    /// </summary>
    bool IsInsideShield(PlayerComponent player, HealerComponent healer)
    {
        Vector3 shieldPosition = healer.GetPosition();
        Vector3 center = player.GetRigidbody().worldCenterOfMass;            

        ShieldShape cylinder = healer.GetCylinder();
        Vector3 offset = shieldPosition + cylinder.huk - center;
        // Zeroing y makes the cylinder test ignore height.
        offset.y = 0;
              
        if (offset.sqrMagnitude > cylinder.hul)
            return false;

        ShieldShape[] spheres = healer.GetSpheres();
        if (spheres != null)
        {
            for (int i = 0; i < spheres.Length; ++i)
            {
                offset = shieldPosition + spheres[i].huk - center;

                if (offset.sqrMagnitude > spheres[i].hul)
                    return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    void CollectHealedCubes()
   {
        // Both collections are reused; clearing them first keeps an earlier window's cubes out of
        // this heal.
        _healedCubes.Clear();
        _hitTargets.Clear();

        int playerId = _localPlayer.GetPlayerId();
        int imId     = TargetIdProvider.GetSecondaryValue(TargetType.Player, playerId);
        int count    = Mathf.CeilToInt((float) _healRate * _timeInShield);

        TargetRegistry.wan(TargetType.Player, imId, count, ref _healedCubes);

        // ConsumeProjectiles runs only when some cubes came back, so _hitTargets stays empty
        // otherwise.
        if (_healedCubes.Count > 0)
        {
            TargetRegistry.ConsumeProjectiles(imId, _healedCubes, _hitTargets);
        }
    }

    void SendHeal()
    {
        // Sent after every window with shield time, even when _hitTargets is empty.
        int imId = TargetIdProvider.GetSecondaryValue(TargetType.Player, _localPlayer.GetPlayerId());

        HardwareTargetPacket info = new HardwareTargetPacket(imId, _hitTargets, TargetType.FusionTower);

        FusionTowerCommand2 executable = CommandBuilder.Build<FusionTowerCommand2>();
        executable.Inject(info);
        executable.Execute();
    }

    void ResetTimers()
    {
        _timeInShield = 0;
        _elapsedTime = 0;
    }

    /// <summary>
    /// The local player is never removed but just disabled, so the engine checks
    /// whether the local player is still active and otherwise picks an active one.
    /// </summary>
    void RefreshLocalPlayer()
    {
        if (_localPlayer == null || _localPlayer.GetRigidbody().gameObject.activeInHierarchy == false)
        {
            _localPlayer = null;
            // The first active player, in insertion order, becomes the local player.
            for (int i = 0; i < _players.Count; i++)
            {
                PlayerComponent player = _players[i];

                if (player.GetRigidbody().gameObject.activeInHierarchy == true)
                {
                    _localPlayer = player;
                    break;
                }
            }
        }
    }

    void OnHealRateLoaded(TimedEventInfo info)
    {
        _healRate = info.Count;
    }
}
