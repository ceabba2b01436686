namespace Svelto.ServiceLayer
{
	public interface IServiceRequest<in TDependency> : IServiceRequest
	{
		void Inject(TDependency registerData);
	}
}
