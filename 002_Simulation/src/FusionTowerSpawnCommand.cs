/*
 * Spawns three towers, top, mid and bot, from one snapshot. Inject stores the snapshot, and
 * Execute requests the tower model bytes. The answer callback builds one shared WeaponTuning and
 * runs OnInitializeTower once for each kind. Each tower is spawned, given health according to
 * allegiance, registered with the targeting services under its kind index, placed and coloured,
 * and then announced through the event hub. Inject must run before Execute, because the callback
 * reads the snapshot.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class FusionTowerSpawnCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private ShipStateSnapshot InitInstructions;

    [Inject] public TargetLinkIndex CubeRegistry { private get; set; }
    [Inject] public TargetHandlerRegistry2 ModelBinder { private get; set; }
    [Inject] public PlayerSpawner ModelPlacer { private get; set; }
    [Inject] public TargetRegistry NameBinder { private get; set; }
    [Inject] public RigidbodyLocator TargetBinder { private get; set; }
    [Inject] public ActiveTargetChecker StateSetter { private get; set; }
    [Inject] public TargetingService RangeBinder { private get; set; }
    [Inject] public TargetHandlerRegistry HealthBinder { private get; set; }
    [Inject] public PlayerRadarPresenter VisualController { private get; set; }
    [Inject] public ConfigService RequestFactory { private get; set; }
    [Inject] public TutorialEventHub RequestQueue { private get; set; }
    [Inject] public TeamColorizer Colorizer { private get; set; }
    [Inject] public PlayerTeamService CubeIdProvider { private get; set; }

    public ICommand Inject(object argument)
    {
        // With 'as', an argument of any other type leaves the snapshot null.
        InitInstructions = argument as ShipStateSnapshot;
        return this;
    }

    public void Execute()
    {
        RequestTowerModel();
    }

    private void RequestTowerModel()
    {
        var getter = ((IServiceRequestFactory)RequestFactory).Create<TowerModelRequest>();
        // The same byte array is passed to all three towers; each one builds its own MachineModel
        // from it.
        getter.SetAnswer(new ServiceAnswer<byte[]>(model =>
        {
          var setup = new WeaponTuning();
          setup.count = InitInstructions.frameIndex;
          setup.scale = InitInstructions.heading;
          setup.multiplier = InitInstructions.speed;
          OnInitializeTower(TowerKind.top, model, setup);
          OnInitializeTower(TowerKind.mid, model, setup);
          OnInitializeTower(TowerKind.bot, model, setup);
        }));
        getter.Execute();
    }

    private void OnInitializeTower(TowerKind kind, byte[] model, WeaponTuning setup)
    {
      MachineState tower = new MachineState();
      tower.Machine = new MachineModel(model);

      BotControllers controllers;
      BotHandle machineView;

      // The integer value of the kind selects the entry in flags, positions and rotations, and is
      // also used as the target id.
      int index = (int)kind;
      var towerId = InitInstructions.flags[index];
      tower.Pieces = new List<BotHandle>();
      tower.LastWeaponIndex = index;

      ModelPlacer.Spawn(ref tower, out controllers, out machineView);
      tower.Pieces.Add(machineView);
      tower.Root = machineView.Root;
      tower.HealthState = controllers.abvf;
      GameObject towerGO = tower.Root;
      towerGO.SetActive(true);
      towerGO.name = ObfuscatedStrings.GetString(1517144440) + kind.ToString();

      // A flag of -1 takes the enemy health path here, and it also skips the team colouring below.
      SetMaxWearoutByAllegiance(tower.Parts, towerId == -1);
      SetupModifierSliders(tower, index, towerId);
      VisualController.UpdateTowerPosition(InitInstructions.positions[index], index);

      //get the only cube in the core prefab now
      var cubeMesh = towerGO.GetComponentInChildren<CubeInstance>().gameObject;
      var towerTransform = cubeMesh.transform;

      // True when the tower's flag equals the local team id.
      bool thisCoreIsTheNucleus = IsThisTheNucleus(towerId);

      if (towerId != -1)
      {
        VisualController.SetTowerTeam(thisCoreIsTheNucleus, index);
        Colorizer.ApplyHighlight(!thisCoreIsTheNucleus, towerGO);
        var castedCube = cubeMesh.GetComponent<CubeFusionTower>();
        castedCube.SwitchColours(thisCoreIsTheNucleus);
      }

      // Only the first piece's root is moved, to the snapshot position and rotation for this kind.
      UpdateExtremitiesTransform(tower, InitInstructions.positions[index], InitInstructions.rotations[index], towerTransform);
      var instructions = new ShotRequest(index, towerId, thisCoreIsTheNucleus, TargetType.FusionTower, tower, setup);
      RequestQueue.RaiseRewardGranted(instructions);
    }

    private bool IsThisTheNucleus(int towerId) {
        var nucleusShipId = CubeIdProvider.GetTeamId();
        return (long) nucleusShipId == towerId;
    }

    /// <summary>
    /// Max health is ceil(frameIndex * heading). Enemy towers start at ceil(frameIndex * speed) and
    /// others at full health. For example, 100 with heading 1.5 gives 150, and speed 0.5 gives an
    /// enemy 50.
    /// </summary>
    private void SetMaxWearoutByAllegiance(FasterList<Block> towerCollisionSet, bool enemy)
    {
      int baseHealth = InitInstructions.frameIndex;
      float healthMultiplier = InitInstructions.speed;
      float maxHealthMultiplier = InitInstructions.heading;
      for (int i = 0; i < towerCollisionSet.Count; i++)
      {
        towerCollisionSet[i].maxHealth = Mathf.CeilToInt(baseHealth * maxHealthMultiplier);
        towerCollisionSet[i].health = enemy ? Mathf.CeilToInt(baseHealth * healthMultiplier) : towerCollisionSet[i].maxHealth;
      }
    }

    /// <summary>
    /// Every registration uses TargetType.FusionTower with the kind index as id. Pieces[0] must
    /// exist, which holds because the spawned view is added right after Spawn.
    /// </summary>
    private void SetupModifierSliders(MachineState towerModel, int index, int towerId)
    {
      int targetId = index;
      CubeRegistry.AddLink(TargetType.FusionTower, index, targetId);
      CubeRegistry.SetSecondaryValue(TargetType.FusionTower, index, targetId);
      ModelBinder.RegisterShotHandler(TargetType.FusionTower, targetId, towerModel.HealthState);
      NameBinder.Register(TargetType.FusionTower, targetId, towerModel.Root);
      TargetBinder.Register(TargetType.FusionTower, targetId, towerModel.Pieces[0].Rigidbody);
      HealthBinder.Register(TargetType.FusionTower, targetId, towerModel.AimState);
      StateSetter.Add(TargetType.FusionTower, index);
      RangeBinder.RegisterTarget(TargetType.FusionTower, index, towerId);
    }

    void
        UpdateExtremitiesTransform(MachineState towerView, Vector3 position, Quaternion rotation,
        Transform towerTransform)
    {
        Transform core = towerView.Pieces[0].Root.transform;
        core.position = position;
        core.rotation = rotation;
    }
}
