internal interface dbf
{
}
