internal interface doo
{
}
