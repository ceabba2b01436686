namespace Svelto.ES.Legacy
{
	public interface IComponent
	{
	}
}
