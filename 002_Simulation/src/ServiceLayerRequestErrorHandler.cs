internal interface ServiceLayerRequestErrorHandler : BindingModuleBase2
{
}
