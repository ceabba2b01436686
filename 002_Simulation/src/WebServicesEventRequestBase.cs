using Services.Web.Photon;

internal abstract class WebServicesEventRequestBase<T0, T1> : EventMessageBase<T0, T1>
{
	public abstract WebServicesEventCode EventCode { get; }

	public override int GetPriority()
	{
		return (byte)EventCode;
	}

	protected void RaiseAction(T0 value1, T1 value2)
	{
		RaiseEvent(value1, value2);
	}
}
