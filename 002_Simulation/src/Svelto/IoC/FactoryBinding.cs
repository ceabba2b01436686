namespace Svelto.IoC
{
	sealed class FactoryBinding<T> : IBinding where T : class
	{
		public FactoryBinding(Container container, IProvider<T> provider)
		{
			_container = container;
			_provider = provider;
		}

		public object GetInstance()
		{
			T instance = _provider.Create();
			_container.InjectBuilt(instance);
			return instance;
		}

		readonly Container _container;
		readonly IProvider<T> _provider;
	}
}
