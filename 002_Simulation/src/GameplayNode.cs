/*
 * Node with id that groups twelve public component references, among them health, inventory,
 * loadout, reward, quest and achievement data.
 */
using Svelto.ECS;

internal sealed class GameplayNode : NodeWithID
{
    public HealthComponent profile;
    public InventoryData inventory;
    public HealthData health;
    public LoadoutData loadout;
    public AbilityData abilities;
    public VisualComponent skills;
    public NetworkComponent effects;
    public UpgradeData upgrades;
    public RewardData rewards;
    public QuestData quests;
    public AchievementData achievements;
    public InputComponent statistics;
}
