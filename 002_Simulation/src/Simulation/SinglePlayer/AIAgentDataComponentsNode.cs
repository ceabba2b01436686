using Simulation.SinglePlayer.PowerConsumption;
using Simulation.SinglePlayer.Shooting;
using Svelto.ECS;

namespace Simulation.SinglePlayer
{
    public class AIAgentDataComponentsNode : NodeWithID
    {
        public IEnemyBehaviorTreeComponent agentBehaviorTreeComponent;

        public IAIBotIdDataComponent aiBotIdData;

        public AIGameObjectMovementData aiMovementData;

        public IAIInputWrapper aiInputWrapper;

        public IAIAlignmentRectifierControlComponent aiAlignmentRectifierControlComponent;

        public IAIEquippedWeaponComponent aiEquippedWeaponComponent;

        public IAIPowerConsumptionComponent aiPowerConsumptionComponent;

        public IAIWeaponShootingFeedbackComponent aiWeaponShootingFeedbackComponent;

        public IAssistBonusComponent assistBonusComponent;

        public IAutoRegenHealDataComponent autoRegenHealDataComponent;

        public IHealedCubesBonusComponent healedCubesBonusComponent;

        public IHealingAssistBonusComponent healingAssistBonusComponent;
    }
}
