internal interface my
{
}
