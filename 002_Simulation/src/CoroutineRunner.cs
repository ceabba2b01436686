using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Svelto.Tasks;

internal sealed class CoroutineRunner
{
	private PersistedRecord _record;

	public void RequestRecord(Action<PersistedRecord> onRecordReady)
	{
		TaskRunner.Instance.Run(DeliverRecord(onRecordReady));
	}

	public void ShowMissingCubes(List<CubesInfo> missingCubes)
	{
		StringBuilder message = new StringBuilder();
		for (int i = 0; i < missingCubes.Count; i++)
		{
			CubesInfo cubes = missingCubes[i];
			if (i > 0)
			{
				message.Append('\n');
			}
			message.Append(cubes.count).Append(" x ").Append(cubes.name);
		}
		ErrorReporter2.ShowError(new ErrorDialogData(string.Empty, message.ToString()), null, false);
	}

	private IEnumerator DeliverRecord(Action<PersistedRecord> onRecordReady)
	{
		yield return null;
		onRecordReady(_record);
	}
}
