internal interface amy
{
}
