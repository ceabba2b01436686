internal struct TypeModifier
{
	public int olv;
	public int olw;
}
