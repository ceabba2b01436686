internal interface IGuiScreen
{
}
