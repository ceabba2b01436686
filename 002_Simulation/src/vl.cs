internal interface vl
{
}
