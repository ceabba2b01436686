/// <summary>
/// Handles cube-leg creation for bots: an equipped slot gets a leg controller that is registered as
/// a target and built as an entity, while an unequipped slot is left to the base tracker.
/// </summary>
internal sealed class BotEntityBuilder : PlayerTargetTracker
{
    [Svelto.IoC.Inject]
    public Svelto.ECS.IEntityFactory EntityFactory
    {
        get
        {
            return entityFactory;
        }

        private set
        {
            entityFactory = value;
        }
    }

    private Svelto.ECS.IEntityFactory entityFactory;

    protected override void OnCubeLegCreated(SlotData slot)
    {
        if (slot.isEquipped)
        {
            // One index serves as both the targetsById key and the entity id, so the target and
            // the entity stay paired.
            int id = slot.icon.LastWeaponIndex;

            Simulation.SinglePlayer.AlignmentRectifier.AIBotNameComponent nameComponent = new Simulation.SinglePlayer.AlignmentRectifier.AIBotNameComponent(slot.name);

            CubeLegController legController = new CubeLegController(slot.icon.Root, (CubeVisual)slot.icon.Root.GetComponentInChildren<AIInputWrapper>(), LayerMasks.WheelContactMask, PlayerInputContext);

            targetsById[id] = (ICubeTarget)legController;
            NodeEntityDescriptor descriptor = new NodeEntityDescriptor(new object[] { legController, nameComponent });
            EntityFactory.BuildEntity(id, descriptor);
        }
        else
        {
            base.OnCubeLegCreated(slot);
        }
    }
}
