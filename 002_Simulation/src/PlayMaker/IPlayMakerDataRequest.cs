/*
 * A data request run by PlayMaker. It executes, takes a result object, and exposes its input
 * parameters. The generic forms accept only class types that implement the matching parameter or
 * result interface.
 */
using UnityEngine;

namespace PlayMaker
{
	public interface IPlayMakerDataRequest
	{
		void Execute();

		void AssignResults<T>(T results) where T : class, IPlaymakerRequestReturnResults;

		IPlaymakerRequestInputParameters GetInputParameters();

		T GetInputParameters<T>() where T : class, IPlaymakerRequestInputParameters;
	}
}
