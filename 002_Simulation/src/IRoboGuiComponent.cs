internal interface IRoboGuiComponent
{
}
