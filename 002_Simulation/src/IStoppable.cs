internal interface IStoppable
{
}
