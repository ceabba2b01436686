internal interface IActiveStatusComponent
{
    bool IsActive();
}
