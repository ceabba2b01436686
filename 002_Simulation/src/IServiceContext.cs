using Services.Web.Photon;

internal sealed class IServiceContext : PhotonEventRouter<WebServicesEventCode>
{
	public IServiceContext(BindingModuleBase2 bindings) : base(bindings)
	{
		ServiceHub.GetInstance().GetBus().RegisterEventBroadcastListener(this);
	}
}
