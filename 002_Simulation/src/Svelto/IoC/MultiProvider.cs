namespace Svelto.IoC
{
	public class MultiProvider<T> : IProvider<T> where T : class, new()
	{
		public T Create()
		{
			return new T();
		}
	}
}
