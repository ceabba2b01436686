namespace Svelto.IoC
{
	public interface IContainer
	{
		IBinder<TContractor> Bind<TContractor>() where TContractor : class;

		void BindSelf<TContractor>() where TContractor : class;

		TContractor Build<TContractor>() where TContractor : class;

		TContractor Inject<TContractor>(TContractor instance);
	}
}
