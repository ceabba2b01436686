internal interface IEditingHandler
{
}
