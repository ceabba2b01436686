internal sealed class bvy
{
	public readonly string yvg;

	public bvy(string yvg)
	{
		this.yvg = yvg;
	}
}
