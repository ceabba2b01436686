namespace Svelto.ServiceLayer
{
	public interface IAnswerOnComplete
	{
		IServiceRequest SetAnswer(IServiceAnswer answer);
	}
}
