internal interface IFadeAwayComponent
{
}
