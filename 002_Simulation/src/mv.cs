internal interface mv
{
}
