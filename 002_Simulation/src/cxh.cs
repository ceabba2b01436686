internal interface cxh
{
}
