using Services.Web.Photon;

internal sealed class IServiceContext : PhotonEventRouter<WebServicesEventCode>
{
	public IServiceContext(BindingModuleBase2 bindings) : base(bindings)
	{
		ServiceHub.GetInstance().GetBus().__n0fd420852c5ebe28d3922bc0(this);
	}
}
