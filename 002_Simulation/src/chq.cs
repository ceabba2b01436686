internal interface chq
{
}
