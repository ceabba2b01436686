internal interface dwe
{
}
