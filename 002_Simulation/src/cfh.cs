internal interface cfh
{
}
