/*
 * Request results that can be reset to default values.
 */
namespace PlayMaker
{
	public interface IPlaymakerRequestReturnResults
	{
		void SetDefaultReturnResults();
	}
}
