internal interface IServiceTag
{
}
