internal interface IGuiScreenView
{
}
