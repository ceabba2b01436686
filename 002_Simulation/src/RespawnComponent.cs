internal interface RespawnComponent
{
}
