using System;
using UnityEngine;

namespace Svelto.Tasks.Internal
{
	public class RunnerBehaviour : MonoBehaviour
	{
		internal Action onUpdate;

		void Update()
		{
			if (onUpdate != null)
				onUpdate();
		}
	}
}
