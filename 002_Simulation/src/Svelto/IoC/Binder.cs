namespace Svelto.IoC
{
	sealed class Binder<TContractor> : IBinder<TContractor> where TContractor : class
	{
		public Binder(Container container)
		{
			_container = container;
		}

		public void AsSingle<TProvided>() where TProvided : class
		{
			_container.Register(typeof(TContractor), new SingleBinding(_container, typeof(TProvided)));
		}

		public void AsSingle<TProvided>(TProvided instance) where TProvided : class
		{
			_container.Register(typeof(TContractor), new SingleBinding(_container, instance));
		}

		public void ToFactory<TProvided>(IProvider<TProvided> provider) where TProvided : class
		{
			_container.Register(typeof(TContractor), new FactoryBinding<TProvided>(_container, provider));
		}

		readonly Container _container;
	}
}
