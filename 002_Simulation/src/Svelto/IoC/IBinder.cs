namespace Svelto.IoC
{
	public interface IBinder<TContractor> where TContractor : class
	{
		void AsSingle<TProvided>() where TProvided : class;

		void AsSingle<TProvided>(TProvided instance) where TProvided : class;

		void ToFactory<TProvided>(IProvider<TProvided> provider) where TProvided : class;
	}
}
