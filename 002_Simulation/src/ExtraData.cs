internal interface ExtraData
{
}
