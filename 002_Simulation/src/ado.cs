internal interface ado : BindingModuleBase2
{
}
