internal interface IStartable
{
}
