internal interface aoa
{
}
