internal struct dof
{
	public string akzo;

	public uint akzp;

	public uint akzq;
}
