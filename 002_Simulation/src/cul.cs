internal interface cul : BindingModuleBase2
{
}
