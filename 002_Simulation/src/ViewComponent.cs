internal interface ViewComponent
{
}
