/*
 * Routes button presses to registered handlers, and fetches per-cube-type counts from the server.
 * InputDispatcher keeps one event per action; AddComponent and RemoveComponent wire or unwire a
 * handler for each interface it implements. ProcessMouseInput, polled by its caller, raises those
 * events when buttons fire and the injected InputMaskService allows them. CubePlacementValidator
 * defers placement checks to its base rule. GetCubeCountsRequest answers from the cached
 * GameStaticState.CubeTypeCounts when it is set, and otherwise sends operation 108 and fills that
 * cache from the response.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// A single handler object may implement several handler interfaces and is then subscribed to
/// several events at once.
/// </summary>
internal sealed class InputDispatcher : Svelto.ES.Legacy.IComponent, IInputHandler2
{
    /// <summary>
    /// Carries the button state: true when the disconnect button goes down, false when it comes
    /// back up.
    /// </summary>
    private event System.Action<bool> _disconnectToggled;

    private event System.Action _suddenDeathRequested;

    private event System.Action _normalGameRequested;

    private event System.Action _characterSelectRequested;

    private event System.Action _testModeRequested;

    private event System.Action _pitGameRequested;

    private event System.Action _rankedMatchRequested;

    private event System.Action _teamDeathMatchRequested;

    private event System.Action _shortcutMenuRequested;

    private event System.Action _buildShortcutRequested;

    private event System.Action _shortcutsRequested;

    /// <summary>
    /// Each event starts with an empty delegate, so ProcessMouseInput can raise it without a null
    /// check even when no handler has been added.
    /// </summary>
    public InputDispatcher()
    {
        _disconnectToggled = delegate (bool _) { };
        _suddenDeathRequested = delegate { };
        _normalGameRequested = delegate { };
        _characterSelectRequested = delegate { };
        _testModeRequested = delegate { };
        _pitGameRequested = delegate { };
        _rankedMatchRequested = delegate { };
        _teamDeathMatchRequested = delegate { };
        _shortcutMenuRequested = delegate { };
        _buildShortcutRequested = delegate { };
        _shortcutsRequested = delegate { };
    }

    /// <summary>
    /// Read only inside the action-button branches of ProcessMouseInput, so it must be injected
    /// before any of those buttons is pressed.
    /// </summary>
    [Inject]
    internal InputMaskService InputService { private get; set; }

    /// <summary>
    /// Uses independent is checks rather than else-if, so a handler implementing several interfaces
    /// is subscribed to every matching event. Adding the same handler twice subscribes it twice.
    /// </summary>
    public void AddComponent(IEditingHandler handler)
    {
        if (handler is IDisconnectable)
        {
            _disconnectToggled += (handler as IDisconnectable).OnDisconnected;
        }
        if (handler is INormalGameHandler)
        {
            _normalGameRequested += (handler as INormalGameHandler).StartNormalGame;
        }
        if (handler is ISuddenDeathHandler)
        {
            _suddenDeathRequested += (handler as ISuddenDeathHandler).StartSuddenDeath;
        }
        if (handler is ICharacterSelectHandler)
        {
            _characterSelectRequested += (handler as ICharacterSelectHandler).OpenCharacterSelect;
        }
        if (handler is ITestModeHandler)
        {
            _testModeRequested += (handler as ITestModeHandler).OpenTestMode;
        }
        if (handler is IPitGameHandler)
        {
            _pitGameRequested += (handler as IPitGameHandler).StartPitGame;
        }
        if (handler is IRankedMatchHandler)
        {
            _rankedMatchRequested += (handler as IRankedMatchHandler).StartRankedMatch;
        }
        if (handler is ITeamDeathMatchHandler)
        {
            _teamDeathMatchRequested += (handler as ITeamDeathMatchHandler).StartTeamDeathMatch;
        }
        if (handler is IShortcutMenuHandler)
        {
            _shortcutMenuRequested += (handler as IShortcutMenuHandler).EnterBuildMode;
        }
        if (handler is IBuildShortcutHandler)
        {
            _buildShortcutRequested += (handler as IBuildShortcutHandler).OnBuildShortcutRequested;
        }
        if (handler is IShortcutsHandler)
        {
            _shortcutsRequested += (handler as IShortcutsHandler).JoinBrawl;
        }
    }

    /// <summary>
    /// Mirrors AddComponent. Delegates built from the same instance and method compare equal, so
    /// each -= drops one earlier subscription, and removing a handler that was never added leaves
    /// the events unchanged.
    /// </summary>
    public void RemoveComponent(IEditingHandler handler)
    {
        if (handler is IDisconnectable)
        {
            _disconnectToggled -= (handler as IDisconnectable).OnDisconnected;
        }
        if (handler is INormalGameHandler)
        {
            _normalGameRequested -= (handler as INormalGameHandler).StartNormalGame;
        }
        if (handler is ISuddenDeathHandler)
        {
            _suddenDeathRequested -= (handler as ISuddenDeathHandler).StartSuddenDeath;
        }
        if (handler is ICharacterSelectHandler)
        {
            _characterSelectRequested -= (handler as ICharacterSelectHandler).OpenCharacterSelect;
        }
        if (handler is ITestModeHandler)
        {
            _testModeRequested -= (handler as ITestModeHandler).OpenTestMode;
        }
        if (handler is IPitGameHandler)
        {
            _pitGameRequested -= (handler as IPitGameHandler).StartPitGame;
        }
        if (handler is IRankedMatchHandler)
        {
            _rankedMatchRequested -= (handler as IRankedMatchHandler).StartRankedMatch;
        }
        if (handler is ITeamDeathMatchHandler)
        {
            _teamDeathMatchRequested -= (handler as ITeamDeathMatchHandler).StartTeamDeathMatch;
        }
        if (handler is IShortcutMenuHandler)
        {
            _shortcutMenuRequested -= (handler as IShortcutMenuHandler).EnterBuildMode;
        }
        if (handler is IBuildShortcutHandler)
        {
            _buildShortcutRequested -= (handler as IBuildShortcutHandler).OnBuildShortcutRequested;
        }
        if (handler is IShortcutsHandler)
        {
            _shortcutsRequested -= (handler as IShortcutsHandler).JoinBrawl;
        }
    }

    /// <summary>
    /// The disconnect button is checked on its own, before the action chain, so it can fire in the
    /// same call as an action button.
    /// </summary>
    public void ProcessMouseInput()
    {
        if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086637)))
        {
            _disconnectToggled(true);
        }
        else if (InputSystem.GetInstance().GetButtonUp(ObfuscatedStrings.GetString(1517086637)))
        {
            _disconnectToggled(false);
        }

        // The action buttons form one else-if chain. Only the first button pressed, in this order,
        // is considered; if the mask blocks it, no later button is tried in this call.
        if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086565)))
        {
            // The second argument selects a value within the WorldSwitchingInputAxis category.
            // Character select, ranked match, team death match and shortcuts all pass 4, so
            // masking that value blocks all four together.
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 0))
            {
                _normalGameRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086580)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 1))
            {
                _suddenDeathRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086520)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4))
            {
                _characterSelectRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086507)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4))
            {
                _rankedMatchRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086545)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4))
            {
                _teamDeathMatchRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086603)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 2))
            {
                _shortcutMenuRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086658)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 3))
            {
                _buildShortcutRequested();
            }
        }
        else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086484)))
        {
            if (InputService.IsInputAllowed(InputMask.UserInputCategory.WorldSwitchingInputAxis, 4))
            {
                _shortcutsRequested();
            }
        }
    }
}

/// <summary>
/// Returns the verdict of the base DefaultPlacementRule unchanged for every position, rotation and
/// cube type.
/// </summary>
internal sealed class CubePlacementValidator : DefaultPlacementRule
{
    [Inject]
    internal CubeLocationService CubeService { private get; set; }

    public override bool IsValidPlacement(UnityEngine.Vector3 position, Quaternion rotation, CubeTypeID cubeTypeID)
    {
        return base.IsValidPlacement(position, rotation, cubeTypeID);
    }
}

/// <summary>
/// The counts are cached in GameStaticState.CubeTypeCounts, which all instances share, so once a
/// parse succeeds, later requests are answered without a server call.
/// </summary>
internal sealed class GetCubeCountsRequest : ConnectionRequestBase<ReadOnlyDictionary<CubeTypeID, uint>>, IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, uint>>, CubeCountsRequest
{
    public GetCubeCountsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128900), 3)
    {
    }

    /// <summary>
    /// BuildOperationRequest sends this code alone, with no parameters.
    /// </summary>
    protected override byte GetOperationCode()
    {
        return 108;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode()
        };
    }

    /// <summary>
    /// When a cache exists, the success callback receives a read-only wrapper and nothing is sent;
    /// if there is no answer or no success callback, this path does nothing. Without a cache,
    /// base.Execute performs the server request.
    /// </summary>
    public override void Execute()
    {
        if ((GameStaticState.CubeTypeCounts != null))
        {
            if ((GetAnswer() != null))
            {
                if (GetAnswer().succeed != null)
                {
                    GetAnswer().succeed((new ReadOnlyDictionary<CubeTypeID, uint>(GameStaticState.CubeTypeCounts)));
                }
            }
        }
        else
        {
            base.Execute();
        }
    }

    /// <summary>
    /// Expects parameter 1 to be a dictionary whose keys are cube type IDs written as hex text.
    /// Each key maps to a table holding a spawned count and an optional relinquished count.
    /// </summary>
    protected override ReadOnlyDictionary<CubeTypeID, uint> ParseResponse(OperationResponse response)
    {
        Dictionary<CubeTypeID, uint> result = new Dictionary<CubeTypeID, uint>();

        foreach (var land in (Dictionary<string, Hashtable>)response.Parameters[(byte)1])
        {
            uint those_cube_types;
            // Parses the key as invariant-culture hex, so "1A" becomes cube type 26. A key that
            // fails to parse throws and aborts the whole response.
            if (!uint.TryParse((land.Key), System.Globalization.NumberStyles.HexNumber, (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, out those_cube_types))
                throw new Exception(ObfuscatedStrings.GetString(1517128867));
            Hashtable those_lands = land.Value;

            // A Hashtable lookup of a missing key yields null, which Convert.ToUInt32 turns into
            // 0.
            uint spawned = Convert.ToUInt32(those_lands[ObfuscatedStrings.GetString(1517082493)]);
            uint relinquished;
            // ContainsKey is reached through a cast to Dictionary<object, object>; when the key is
            // absent, nothing has been relinquished and the count is 0.
            if ((((Dictionary<object, object>)(those_lands)).ContainsKey(ObfuscatedStrings.GetString(1517128814))))
            {
                relinquished = Convert.ToUInt32(those_lands[ObfuscatedStrings.GetString(1517128814)]);
            }
            else
            {
                relinquished = 0;
            }

            // Stores the net count: 10 spawned and 3 relinquished gives 7. The uint subtraction
            // wraps around if relinquished exceeds spawned. Two keys that parse to the same value,
            // such as "1A" and "01A", make Add throw.
            result.Add((CubeTypeID)those_cube_types, spawned - relinquished);
        }

        // Replacing the shared cache sends every later Execute down the cached path.
        GameStaticState.CubeTypeCounts = result;

        return new ReadOnlyDictionary<CubeTypeID, uint>(GameStaticState.CubeTypeCounts);
    }
}
