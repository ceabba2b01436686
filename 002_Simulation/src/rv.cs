internal interface rv
{
}
