internal interface cdd
{
}
