namespace Svelto.ServiceLayer
{
	public interface IAnswerOnComplete<TAnswer>
	{
		IServiceRequest SetAnswer(IServiceAnswer<TAnswer> answer);
	}
}
