/*
 * Spawns AI-driven machines and respawns them. When the player target node arrives, it requests
 * the player roster. The answer spawns one AI tank per roster entry other than the signed-in user,
 * at the next spawn point of that entry's team, equips the tank's first weapon, and then fires the
 * spawn-completed signal. When spawn events link a pair for an AI agent, a respawn is queued three
 * seconds ahead on the engine's own physics-time clock. PhysicsTick then hands each due entry to
 * one reused FreeRespawnPointCommand, along with a spawn point clear of agents and the player.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Ticker;

internal sealed class PlayerSpawnEngine : Svelto.Context.IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, IInjectionListener, Svelto.ECS.INodeEngine<Svelto.ECS.INode>, IPhysicallyTickable {
 private PlayerTargetNode playerTarget;
 private FasterList<Simulation.SinglePlayer.AIAgentDataComponentsNode> aiAgents = new FasterList<Simulation.SinglePlayer.AIAgentDataComponentsNode>();
 private FasterList<DataNode> dataNodes = new FasterList<DataNode>();
 /// <summary>
 /// Base for AI player ids. It is set to the player target's id and then pre-incremented for each
 /// spawned AI, so the first AI gets that id plus one.
 /// </summary>
 private int nextPlayerId;
 /// <summary>
 /// Sum of every PhysicsTick delta. Respawn due times are measured on this clock.
 /// </summary>
 private float elapsedTime = 0.0f;
 /// <summary>
 /// Pending respawns kept in due-time order. The order holds because each entry is appended with
 /// the current elapsedTime plus the same 3-second delay, and PhysicsTick relies on it.
 /// </summary>
 private System.Collections.Generic.LinkedList<PendingSpawn> pendingSpawns = new System.Collections.Generic.LinkedList<PendingSpawn>();
 private FreeRespawnPointCommand respawnCommand;
 private SignalObservable spawnCompleted;
 /// <summary>
 /// Largest horizontalRadius among the AI agents added so far. It only grows, since removing an
 /// agent does not lower it.
 /// </summary>
 private float maxHorizontalRadius = 0.0f;
 private ConfigService serviceRequestFactory;
 private CommandBuilder factory;
 private ISpawnPointProvider spawnPointProvider;
 private PlayerRosterBuilder playerDataProvider;
 private MachineEventRelay spawnEvents;
 private ConfigProvider itemFactory;
 private System.Random pathRandom = new System.Random();

 public PlayerSpawnEngine(SignalObservable onSpawnCompleted)
 {
  this.spawnCompleted = onSpawnCompleted;
 }

 void IInjectionListener.OnDependenciesInjected()
 {
  // Built once here, then re-injected with a new snapshot for each respawn.
  this.respawnCommand = this.Factory.Build<FreeRespawnPointCommand>();
  this.SpawnEvents.AddOnPairLinked(new Action<int, int>(this.OnPairLinked));
 }

 void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
 {
  // A new delegate to the same instance method compares equal to the one added, so this removes
  // the subscription made on injection.
  this.SpawnEvents.RemoveOnPairLinked(new Action<int, int>(this.OnPairLinked));
 }

 Type[] Svelto.ECS.INodesEngine.AcceptedNodes()
 {
  return new Type[] {
   typeof (DataNode),
   typeof (Simulation.SinglePlayer.AIAgentDataComponentsNode),
   typeof (PlayerTargetNode)
  };
 }

 void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Add(Svelto.ECS.INode node)
 {
  float radius = 0.0f;
  if (node is PlayerTargetNode) {
   this.playerTarget = node as PlayerTargetNode;
   this.RequestPlayerData(this.playerTarget.playerTargetGameObjectComponent.playerId);
  } else if (node is DataNode) {
   DataNode dataNode = node as DataNode;
   this.dataNodes.Add(dataNode);
  } else if (node is Simulation.SinglePlayer.AIAgentDataComponentsNode) {
   Simulation.SinglePlayer.AIAgentDataComponentsNode agent = node as Simulation.SinglePlayer.AIAgentDataComponentsNode;
   radius = agent.aiMovementData.horizontalRadius;
   // The player target node must be added before any AI agent node, because the agent reads
   // playerTarget here.
   agent.agentBehaviorTreeComponent.humanPlayerTargetComponent = this.playerTarget.playerTargetGameObjectComponent;
   agent.agentBehaviorTreeComponent.aiAgentBehaviorTree.SetVariableValue("agent", agent);
   agent.agentBehaviorTreeComponent.aiAgentBehaviorTree.EnableBehavior();
   this.aiAgents.Add(agent);
  }
  // Nodes that are not agents leave radius at 0, so Math.Max keeps the current maximum for them.
  this.maxHorizontalRadius = Math.Max(radius, this.maxHorizontalRadius);
 }

 void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Remove(Svelto.ECS.INode node)
 {
  if (node is PlayerTargetNode) {
   this.playerTarget = null;
  } else if (node is DataNode) {
   DataNode dataNode = node as DataNode;
   this.dataNodes.UnorderredRemove(dataNode);
  } else if (node is Simulation.SinglePlayer.AIAgentDataComponentsNode) {
   Simulation.SinglePlayer.AIAgentDataComponentsNode agent = node as Simulation.SinglePlayer.AIAgentDataComponentsNode;
   this.aiAgents.UnorderredRemove(agent);
  }
 }

 [Svelto.IoC.Inject]
 public ConfigService ServiceRequestFactory
 {
  private get {
   return this.serviceRequestFactory;
  }
  set {
   this.serviceRequestFactory = value;
  }
 }

 [Svelto.IoC.Inject]
 public CommandBuilder Factory
 {
  private get {
   return this.factory;
  }
  set {
   this.factory = value;
  }
 }

 [Svelto.IoC.Inject]
 public ISpawnPointProvider SpawnPointProvider
 {
  private get {
   return this.spawnPointProvider;
  }
  set {
   this.spawnPointProvider = value;
  }
 }

 [Svelto.IoC.Inject]
 public PlayerRosterBuilder PlayerDataProvider
 {
  private get {
   return this.playerDataProvider;
  }
  set {
   this.playerDataProvider = value;
  }
 }

 [Svelto.IoC.Inject]
 public MachineEventRelay SpawnEvents
 {
  private get {
   return this.spawnEvents;
  }
  set {
   this.spawnEvents = value;
  }
 }

 [Svelto.IoC.Inject]
 public ConfigProvider ItemFactory
 {
  private get {
   return this.itemFactory;
  }
  set {
   this.itemFactory = value;
  }
 }

 public void PhysicsTick(float deltaTime)
 {
  this.elapsedTime += deltaTime;
  // Only due entries are taken: the loop stops at the first entry not yet due. For example, with
  // due times 3.0 and 4.5 and elapsedTime 4.0, the first entry spawns and the second waits.
  bool keepGoing = true;
  System.Collections.Generic.LinkedListNode<PendingSpawn> node = this.pendingSpawns.First;
  while (keepGoing && node != null) {
   // next is read before the current node can be removed from the list.
   System.Collections.Generic.LinkedListNode<PendingSpawn> next = node.Next;
   if (this.elapsedTime >= node.Value.GetDelay()) {
    SpawningPoint spawnPoint = this.FindFreeSpawnPoint(node.Value.GetTeamId());
    TransformSnapshot snapshot = new TransformSnapshot(spawnPoint.transform.position, spawnPoint.transform.rotation, node.Value.GetPlayerId());
    this.respawnCommand.Inject(snapshot);
    this.respawnCommand.Execute();
    this.pendingSpawns.Remove(node);
   } else {
    keepGoing = false;
   }
   node = next;
  }
 }

 private SpawningPoint FindFreeSpawnPoint(int teamId)
 {
  // Asks the provider for points until one is clear or the instance ID comes back round to the
  // first. If none is clear, the point returned is that first point again.
  SpawningPoint first = this.SpawnPointProvider.GetNextSpawnPoint(teamId);
  if (this.IsSpawnPointClear(first)) {
   return first;
  }
  SpawningPoint candidate = this.SpawnPointProvider.GetNextSpawnPoint(teamId);
  bool found = false;
  while (!found && candidate.GetInstanceID() != first.GetInstanceID()) {
   if (this.IsSpawnPointClear(candidate)) {
    found = true;
   } else {
    candidate = this.SpawnPointProvider.GetNextSpawnPoint(teamId);
   }
  }
  return candidate;
 }

 private bool IsSpawnPointClear(SpawningPoint spawnPoint)
 {
  UnityEngine.Vector3 spawnPosition = spawnPoint.transform.position;
  int i = 0;
  while (i < this.aiAgents.Count) {
   UnityEngine.Vector3 agentPosition = this.aiAgents[i].aiMovementData.position;
   // Squared distance avoids a square root, and 50 corresponds to about 7.07 units. An agent
   // offset (5, 0, 5) from the point gives exactly 50 and counts as clear, while an offset of (5,
   // 0, 4.9) gives 49.01 and blocks it.
   if (UnityEngine.Vector3.SqrMagnitude(agentPosition - spawnPosition) < 50f) {
    return false;
   }
   i++;
  }
  // The player's rigidbody world center of mass must also be at least that far away, so
  // playerTarget must be set when this runs.
  UnityEngine.Vector3 playerCenter = this.playerTarget.playerTargetGameObjectComponent.rigidBody.worldCenterOfMass;
  return UnityEngine.Vector3.SqrMagnitude(playerCenter - spawnPosition) >= 50f;
 }

 private void RequestPlayerData(int playerId)
 {
  // Stores the player target's id so AI ids follow it. The roster arrives later in
  // OnPlayerDataReceived.
  this.nextPlayerId = playerId;
  ((Svelto.ServiceLayer.IServiceRequestFactory) this.ServiceRequestFactory).Create<IServiceRequest2>().SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<string, PlayerDataDependency>>(this.OnPlayerDataReceived)).Execute();
 }

 private void OnPlayerDataReceived(Svelto.DataStructures.ReadOnlyDictionary<string, PlayerDataDependency> players)
 {
  foreach (KeyValuePair<string, PlayerDataDependency> entry in players) {
   PlayerDataDependency player = entry.Value;
   // Entries named like the signed-in user are skipped, and every other entry gets an AI tank.
   if (player.PlayerName != Authentication.User.Instance().Username) {
    SpawningPoint spawnPoint = this.SpawnPointProvider.GetNextSpawnPoint(player.TeamId);
    MachineState machine = this.PlayerDataProvider.GetPlayer(player.PlayerName);
    // Uses the first piece's rigidbody, so the machine must have at least one piece.
    UnityEngine.Vector3 centerOfMass = machine.Pieces[0].Rigidbody.worldCenterOfMass;
    // Pre-increment: with nextPlayerId at 1, the first AI gets 2 and the next gets 3.
    TransformSnapshot2 snapshot = new TransformSnapshot2(++this.nextPlayerId, player.TeamId, spawnPoint.transform.position, spawnPoint.transform.rotation, player.PlayerName, 0, centerOfMass);
    var spawnCommand = this.Factory.Build<SpawnAiTankCommand>();
    // The bool passed here is true when the AI shares the player target's team. The path node
    // comes from GetRandomPathNode and can be null.
    spawnCommand.Configure(snapshot.vehicleId, snapshot.respawnId, player.PlayerName, machine, this.GetRandomPathNode(snapshot.respawnId), 25f, 90f, player.TeamId == this.playerTarget.playerTargetGameObjectComponent.teamId, spawnPoint);
    spawnCommand.Execute();
    // Only the first WeaponOrder entry is equipped, placed at LastWeaponIndex through an
    // ActionCommand. A machine with no weapons only logs a warning.
    if (machine.WeaponOrder.Count() > 0) {
     int key = machine.WeaponOrder.GetItemDescriptorKeyByIndex(0);
     ItemDescriptor item = this.ItemFactory.GetItemDescriptorByHash(key);
     ActionCommand actionCommand = this.Factory.Build<ActionCommand>();
     WeaponLoadoutData loadout = new WeaponLoadoutData();
     loadout.SetItem(machine.LastWeaponIndex, item);
     actionCommand.Inject(loadout);
     actionCommand.Execute();
    } else {
     Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517143696) + player.PlayerName);
    }
   }
  }
  // Dispatched once after the whole roster is handled, even when the roster is empty or every
  // entry is skipped.
  this.spawnCompleted.Dispatch();
 }

 private Simulation.SinglePlayer.PathNode GetRandomPathNode(int pathId)
 {
  // Returns a random node from the first DataNode whose own team id equals pathId, or null when no
  // DataNode matches.
  for (int i = 0; i < this.dataNodes.Count; i++) {
   DataNode dataNode = this.dataNodes[i];
   if (pathId != dataNode.Data.GetOwnTeamId()) {
    continue;
   }
   Simulation.SinglePlayer.PathNode[] pathNodes = dataNode.Data.GetPathNodes();
   int index = this.pathRandom.Next(0, pathNodes.Length);
   Simulation.SinglePlayer.PathNode pathNode = pathNodes[index];
   return pathNode;
  }
  return null;
 }

 private void OnPairLinked(int playerId, int pairedId)
 {
  for (int i = 0; i < this.aiAgents.Count; i++) {
   // Only the first agent with this player id is queued, and pairedId is not read.
   if (this.aiAgents[i].aiBotIdData.playerId != playerId) {
    continue;
   }
   this.QueueRespawn(this.aiAgents[i].aiBotIdData);
   return;
  }
 }

 private void QueueRespawn(Simulation.SinglePlayer.IAIBotIdDataComponent botId)
 {
  // The stored value is an absolute due time: at elapsedTime 10.5 it is 13.5.
  PendingSpawn pending = new PendingSpawn(botId.playerId, botId.teamId, this.elapsedTime + 3f);
  this.pendingSpawns.AddLast(pending);
 }

 /// <summary>
 /// Record of one queued respawn holding the player id, the team id and a due time on the
 /// elapsedTime clock, stored under the name delay. Values are set only in the constructor.
 /// </summary>
 private sealed class PendingSpawn {
  private int playerId;
  private int teamId;
  private float delay;

  public PendingSpawn(int playerId, int teamId, float delay)
  {
   this.SetPlayerId(playerId);
   this.SetTeamId(teamId);
   this.SetDelay(delay);
  }

  public int GetPlayerId()
  {
   return this.playerId;
  }

  private void SetPlayerId(int value)
  {
   this.playerId = value;
  }

  public int GetTeamId()
  {
   return this.teamId;
  }

  private void SetTeamId(int value)
  {
   this.teamId = value;
  }

  public float GetDelay()
  {
   return this.delay;
  }

  private void SetDelay(float value)
  {
   this.delay = value;
  }
 }
}
