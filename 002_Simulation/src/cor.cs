internal interface cor
{
}
