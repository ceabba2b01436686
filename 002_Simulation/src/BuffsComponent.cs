internal interface BuffsComponent
{
}
