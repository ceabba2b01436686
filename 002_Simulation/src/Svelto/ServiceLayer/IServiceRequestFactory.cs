namespace Svelto.ServiceLayer
{
	public interface IServiceRequestFactory
	{
		TRequest Create<TRequest>();

		TRequest Create<TRequest, TParameter>(TParameter parameter);
	}
}
