/*
 * Builds the match roster once the framework is initialised. A coroutine reads the player list
 * from PlayerTeamService and adds one robot per frame, firing onPlayerLoaded after each and
 * onStarted after the last. Each robot gets a MachineState holding its model, colours and weapon
 * order. It is spawned as the local player or, for any other name, through the overridable
 * SpawnRemotePlayer, then deactivated and indexed by name and in a list. For remote robots,
 * AttachPostSpawn adds a WeaponRaycast and per-piece visibility toggles, and subclasses can
 * replace it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal partial class PlayerRosterBuilder : IWaitForFrameworkInitialization
{
    /// <summary>
    /// Lookup from a robot name to a robot snapshot
    /// </summary>
    Dictionary<string, MachineState> robotLookup = new Dictionary<string, MachineState>();
    Dictionary<string, MachineState> robotSnapshotHistory = new Dictionary<string, MachineState>();
    
    /// <summary>
    /// List of all the robots in the match
    /// </summary>
    List<MachineState> allRobotSnapshots = new List<MachineState>();

    /// <summary>
    /// Both start as empty delegates, so they can be invoked when nobody listens.
    /// </summary>
    Action onStarted = delegate { };
    Action onPlayerLoaded = delegate { };

    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a change
    /// to the delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStartedListener(Action a)
    {
        onStarted += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStartedListener(Action a)
    {
        onStarted -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAddedListener(Action a)
    {
        onPlayerLoaded += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAddedListener(Action a)
    {
        onPlayerLoaded -= a;
    }
    
    /// <summary>
    /// Running the roster as a coroutine spreads the spawning over several frames.
    /// </summary>
    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        TaskRunner.Instance.Run(AddPlayers);
    }

    [Inject]
    public IServiceRequestFactory RequestFactory { protected get; set; }

    [Inject]
    public PlayerSpawner PlayerSpawner { protected get; set; }

    [Inject]
    public CubePrefabProvider ModelBuilder { protected get; set; }

    [Inject]
    public IMonoBehaviourFactory MonoBehaviourFactory { protected get; set; }

    [Inject]
    public OptimizationSettings GameConfig { protected get; set; }

    [Inject]
    public PlayerTeamService PlayerDataProvider { protected get; set; }

    [Inject]
    public CubeDataProvider SpawnConfig { protected get; set; }

    /// <summary>
    /// Throws KeyNotFoundException for a name that was never added.
    /// </summary>
    public MachineState GetPlayer(string aRobotName)
    {
        return robotLookup[aRobotName];
    }

    /// <summary>
    /// Reads robotSnapshotHistory, not robotLookup, and returns null instead of throwing for an
    /// unknown name.
    /// </summary>
    public MachineState TryGetPlayer(string aRobotName)
    {
        if (!robotSnapshotHistory.ContainsKey(aRobotName))
        {
            return null;
        }

        return robotSnapshotHistory[aRobotName];
    }

    /// <summary>
    /// Linear scan that returns the first robot whose LastWeaponIndex matches, or null if none
    /// does.
    /// </summary>
    public MachineState GetPlayer(int aWeaponIndex)
    {
        for (int i = 0; i < allRobotSnapshots.Count; i++)
        {
            if (allRobotSnapshots[i].LastWeaponIndex == aWeaponIndex)
            {
                return allRobotSnapshots[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<MachineState> GetPlayers()
    {
        return allRobotSnapshots;
    }

    /// <summary>
    /// Adds one player per frame through yield return null. onStarted fires after the whole list,
    /// including when the list is empty.
    /// </summary>
    IEnumerator AddPlayers()
    {
        List<PlayerDataDependency> robotNames = PlayerDataProvider.GetPlayerDataList();
        for (int i = 0; i < robotNames.Count; ++i)
        {
            PlayerDataDependency robotInformation = robotNames[i];
            AddRobot(robotInformation);
            
            onPlayerLoaded();
            
            yield return null;
        }

        onStarted();
    }

    /// <summary>
    /// Adds the robot, stores information about this robot 
    /// </summary>
    /// <param name="aRobotInformation"></param>
    void AddRobot(PlayerDataDependency aRobotInformation)
    {
        string robotName = aRobotInformation.PlayerName;

        Utility.Console.Log("Player added server-side: " + robotName);

        MachineState robotSnapshot = new MachineState();
        robotSnapshot.Machine = new MachineModel(aRobotInformation.RobotData);
        robotSnapshot.Machine.LoadRobotColorData(aRobotInformation.RobotColourData);
        
        robotSnapshot.WeaponOrder = new Services.Simulation.WeaponOrderSimulation(aRobotInformation.WeaponOrder);

        AddRobotPassOne(robotName, robotSnapshot, true);
        
        // Deactivation must follow AddRobotPassOne, which sets Root.
        robotSnapshot.Root.SetActive(false);

        // Dictionary.Add throws ArgumentException for a name already added, and by then the robot
        // has been spawned.
        robotLookup.Add(robotName, robotSnapshot);
        allRobotSnapshots.Add(robotSnapshot);
    }

    void AddRobotPassOne(string aRobotName, MachineState aRobotSnapshot, bool aFlag)
    {
        BotControllers basicSimulation = null;
        BotHandle playerComponents = null;
        aRobotSnapshot.Pieces = new List<BotHandle>();

        // The local player is recognised by an exact match with the authenticated username.
        bool isLocalPlayer = aRobotName == Authentication.User.Instance().Username;

        if (!isLocalPlayer)
        {
            //Create a remote robot if it is not me
            aRobotSnapshot = SpawnRemotePlayer(aRobotName, aRobotSnapshot, out basicSimulation, out playerComponents);
        }
        else
        {
            // aFlag is passed only to the local-player spawn.
            PlayerSpawner.CreatePlayerForRemoteClient_DependentOnServerInfo(ref aRobotSnapshot, Vector3.zero, Quaternion.identity, aFlag,
                                                                            out basicSimulation, out playerComponents);
        }

        // The spawned components become the first piece, which AttachPostSpawn reads for the root
        // transform.
        aRobotSnapshot.Pieces.Add(playerComponents);

        aRobotSnapshot.Root = playerComponents.Root;
        aRobotSnapshot.HealthState = basicSimulation.abvf;
        aRobotSnapshot.MovementState = basicSimulation.abvg;

        // The initialiser is configured with the snapshot's transforms and is not kept.
        InitialiseMachine(aRobotSnapshot.Transforms);

        if (!isLocalPlayer)
        {
            AttachPostSpawn(aRobotSnapshot);
        }
        else
        {
            // The local player gets no WeaponRaycast.
            aRobotSnapshot.Raycast = null;
        }
    }

    /// <summary>
    /// OfflinePlayerRosterBuilder overrides this with an empty body, so its bots get neither the
    /// raycast nor the toggles.
    /// </summary>
    protected virtual void AttachPostSpawn(MachineState aRobotSnapshot)
    {
        aRobotSnapshot.Raycast = AddRaycastRobotProperties(aRobotSnapshot.Pieces[0].Root.transform);
        TaskRunner.Instance.Run(AddVisibilityToggles(aRobotSnapshot.Pieces));
    }

    /// <summary>
    /// Default remote spawn. A subclass may return a different snapshot, and AddRobotPassOne then
    /// fills that one in.
    /// </summary>
    protected virtual MachineState SpawnRemotePlayer(string aRobotName, MachineState aRobotSnapshot, out BotControllers basicSimulation, out BotHandle playerComponents)
    {
        PlayerSpawner.CreateRemoteTrackingForPlayer_DependentOnServerInfo(ref aRobotSnapshot, Vector3.zero, Quaternion.identity, out basicSimulation, out playerComponents);

        return aRobotSnapshot;
    }

    /// <summary>
    /// Adds a ToggleKinematicOnVisibility to each piece's rigidbody object, one per frame.
    /// pieceObject is declared inside the loop, so each lambda captures its own piece.
    /// </summary>
    IEnumerator AddVisibilityToggles(List<BotHandle> pieces)
    {
        for (int i = 0; i < pieces.Count; i++)
        {
            GameObject pieceObject = pieces[i].Rigidbody.gameObject;
            Simulation.ToggleKinematicOnVisibility toggle = MonoBehaviourFactory.Build<Simulation.ToggleKinematicOnVisibility>(() => pieceObject.AddComponent<Simulation.ToggleKinematicOnVisibility>());
            toggle.InitialiseKinematicOnVisibilitySettings(new Simulation.KinematicOnVisibilitySettings());

            yield return null;
        }
    }

    WeaponRaycast AddRaycastRobotProperties(Transform aPlayerObject)
    {
        return aPlayerObject.gameObject.AddComponent<WeaponRaycast>();
    }

    void InitialiseMachine(FasterList<Transform> allTheChildrenThatHaveWeapons)
    {
        CubeMachineInitialiser initialiser = new CubeMachineInitialiser();
        initialiser.Configure(allTheChildrenThatHaveWeapons);
    }
}
