/*
 * Input parameters for a PlayMaker request that can be cleared.
 */
namespace PlayMaker
{
	public interface IPlaymakerRequestInputParameters
	{
		void Clear();
	}
}
