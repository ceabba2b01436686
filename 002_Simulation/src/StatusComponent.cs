internal interface StatusComponent
{
}
