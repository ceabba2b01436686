using BehaviorDesigner.Runtime;
using Simulation.SinglePlayer;
using Simulation.SinglePlayer.Visibility;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class AIEnemyBehaviorTree : BehaviorTree, IEnemyBehaviorTreeComponent, Simulation.SinglePlayer.Shooting.IAIEquippedWeaponComponent
{
    private readonly FasterList<AIAgentDataComponentsNode> _aiFriends = new FasterList<AIAgentDataComponentsNode>();
    private readonly FasterList<AIAgentDataComponentsNode> _aiFoes = new FasterList<AIAgentDataComponentsNode>();
    private readonly FasterList<BotVisibilityInfo> _aiFoesVisibilityStates = new FasterList<BotVisibilityInfo>();
    private readonly FasterList<AIAgentDataComponentsNode> _visibleTargets = new FasterList<AIAgentDataComponentsNode>();

    public FasterList<AIAgentDataComponentsNode> aiFriends { get { return _aiFriends; } }

    public FasterList<AIAgentDataComponentsNode> aiFoes { get { return _aiFoes; } }

    public BehaviorTree aiAgentBehaviorTree { get { return this; } }

    public IPlayerTargetGameObjectComponent humanPlayerTargetComponent { get; set; }

    public FasterList<BotVisibilityInfo> aiFoesVisibilityStates { get { return _aiFoesVisibilityStates; } }

    public FasterList<AIAgentDataComponentsNode> visibleTargets { get { return _visibleTargets; } }

    public bool isHumanPlayerVisible { get; set; }

    public ItemCategory itemCategory { get; set; }

    public int nextAgentToUpdateVisibility { get; set; }

    public void LoadData()
    {
        startWhenEnabled = false;

        Simulation.SinglePlayer.BehaviorTree.SelectTarget selectTarget = new Simulation.SinglePlayer.BehaviorTree.SelectTarget();
        Simulation.SinglePlayer.BehaviorTree.ChaseTarget chaseTarget = new Simulation.SinglePlayer.BehaviorTree.ChaseTarget();

        SetVariable(nameof(selectTarget.agent), new SharedAIBehaviorTreeAgentNode());
        SetVariable(nameof(selectTarget.selectedTargetInfo), new SharedAITargetInfoComponent());
        SetVariable(nameof(chaseTarget.movementCommandValue), new SharedFloat());
        SetVariable(nameof(chaseTarget.currentSteeringGoal), new SharedVector3());
        SetVariable(nameof(chaseTarget.willingToMove), new SharedBool());

        AddTask(selectTarget);
        AddTask(chaseTarget);
    }

    public void SetBehaviorGlobalVariables(PathNode nextPathNode, AIGameObjectMovementData movementData, AIInputWrapper inputWrapper, AIWeaponRaycast weaponRaycast, Transform weaponOrigin)
    {
        SetVariable(nameof(nextPathNode), (SharedPathNode)nextPathNode);
        SetVariable(nameof(inputWrapper), (SharedAIInputWrapper)inputWrapper);
        SetVariable(nameof(weaponRaycast), (SharedAIWeaponRaycast)weaponRaycast);
    }
}
