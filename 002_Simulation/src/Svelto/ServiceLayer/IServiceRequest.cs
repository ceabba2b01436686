namespace Svelto.ServiceLayer
{
	public interface IServiceRequest
	{
		void Execute();
	}
}
