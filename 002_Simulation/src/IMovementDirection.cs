internal interface IMovementDirection
{
}
