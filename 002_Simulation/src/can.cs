internal interface can
{
}
