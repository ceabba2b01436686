internal interface CollisionComponent
{
}
