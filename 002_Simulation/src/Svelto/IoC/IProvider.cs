namespace Svelto.IoC
{
	public interface IProvider<T> where T : class
	{
		T Create();
	}
}
