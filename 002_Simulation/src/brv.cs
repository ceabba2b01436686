internal interface brv
{
}
