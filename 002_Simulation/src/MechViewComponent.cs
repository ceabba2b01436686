internal interface MechViewComponent
{
}
