/*
 * Answers locally, with no server call. The result pairs the cached score with the first unlocked
 * id that differs from it.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class PickTwoIdsRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<int[]>, IPairingAnswer
{
	public void Execute()
	{
		int otherId;
		int[] result;
		int currentId;
		System.Nullable<int> score = SessionCache.score;
		// Value throws InvalidOperationException when the cached score is null.
		currentId = score.Value;
		// Stays -1 if the set is empty or holds only the current id. Example: score 3 with
		// unlocked {3} gives [3, -1].
		otherId = -1;
		System.Collections.Generic.HashSet<int>.Enumerator enumerator = SessionCache.unlockedIds.GetEnumerator();
		while (enumerator.MoveNext() && otherId < 0)
		{
			if (currentId != enumerator.Current)
			{
				otherId = enumerator.Current;
			}
		}

		result = new int[] { currentId, otherId };
		// Without an answer or a success callback, the result is dropped.
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(result);
		}
	}

	public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<int[]> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	private Svelto.ServiceLayer.IServiceAnswer<int[]> answer;
}
