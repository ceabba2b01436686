namespace Svelto.IoC
{
	public interface IDependenciesInjectedListener : IInjectionListener
	{
	}
}
