using Services.Web.Photon;

internal abstract class WebServicesEventRequestBase<T0, T1> : EventMessageBase<T0, T1>
{
	public abstract WebServicesEventCode EventCode { get; }

	public override int GetPriority()
	{
		return (byte)EventCode;
	}
}
