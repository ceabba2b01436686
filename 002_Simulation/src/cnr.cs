internal interface cnr
{
}
