internal interface PositionComponent
{
}
