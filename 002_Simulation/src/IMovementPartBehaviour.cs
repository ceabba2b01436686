internal interface IMovementPartBehaviour
{
}
