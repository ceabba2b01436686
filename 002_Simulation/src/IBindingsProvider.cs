internal interface IBindingsProvider : BindingModuleBase2
{
}
