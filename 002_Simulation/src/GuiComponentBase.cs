internal abstract class GuiComponentBase
{
}
