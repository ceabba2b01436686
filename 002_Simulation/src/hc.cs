internal interface hc
{
}
