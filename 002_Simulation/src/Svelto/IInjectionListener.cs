public interface IInjectionListener
{
	void OnDependenciesInjected();
}
