internal interface acj
{
}
