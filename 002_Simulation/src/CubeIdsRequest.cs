/*
 * Service request that answers with the cube id set cached in UiResourceCache. SetAnswer must be
 * called before Execute, which throws an exception when that set has not been loaded yet.
 */
using System.Collections.Generic;
using Svelto.Context;
using Svelto.ECS;
using Svelto.ServiceLayer;
using System;
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class CubeIdsRequest : IServiceRequest, IAnswerOnComplete<HashSet<uint>>, IAnswerable
{
	public CubeIdsRequest()
	{
	}

	public void Execute()
	{
		if (UiResourceCache.LoadedIds == null)
		{
			throw new Exception(ObfuscatedStrings.GetString(1517059573));
		}
		this.answer.succeed(UiResourceCache.LoadedIds);
	}

	public IServiceRequest SetAnswer(IServiceAnswer<HashSet<uint>> serviceAnswer)
	{
		this.answer = serviceAnswer;
		return this;
	}

	private IServiceAnswer<HashSet<uint>> answer;
}
