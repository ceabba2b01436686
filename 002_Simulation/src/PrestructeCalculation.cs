/*
 * Groups drive data, inventory and three more component fields into one node.
 */
using Svelto.ECS;

sealed class PrestructeCalculation : NodeWithID
{
    public DriveData driveData;
    public InventoryComponent inventoryComponent;
    public aoa targetComponent;
    public cma rotationComponent;
    public vl timerComponent;
}
