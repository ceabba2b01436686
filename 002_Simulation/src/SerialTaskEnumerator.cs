/*
 * Wraps an IEnumerator so that iterating it runs through a one-slot SerialTaskCollection. Another
 * SerialTaskEnumerator is instead used directly. Current and MoveNext simply forward to
 * activeEnumerator.
 */
using System;
using System.Collections;
using Svelto.Tasks;

internal sealed class SerialTaskEnumerator : IEnumerator
{
	private IEnumerator activeEnumerator;

	private SerialTaskCollection serialTasks;

	public SerialTaskEnumerator(IEnumerator enumerator) : this()
	{
		// PausableTask and TaskWrapper instances are rejected with an ArgumentException.
		if (enumerator is PausableTask || enumerator is TaskWrapper)
		{
			throw new ArgumentException(ObfuscatedStrings.GetString(1517155763));
		}
		this.AssignEnumerator(enumerator);
	}

	/// <summary>
	/// Leaves activeEnumerator null, so AssignEnumerator must run before MoveNext or Current is
	/// used.
	/// </summary>
	public SerialTaskEnumerator()
	{
		this.serialTasks = new SerialTaskCollection(1);
	}

	public object Current
	{
		get
		{
			return this.activeEnumerator.Current;
		}
	}

	public bool MoveNext()
	{
		return this.activeEnumerator.MoveNext();
	}

	public void Reset()
	{
		throw new NotSupportedException();
	}

	public void AssignEnumerator(IEnumerator enumerator)
	{
		if (enumerator is SerialTaskEnumerator)
		{
			this.activeEnumerator = enumerator;
		}
		else
		{
			// Resetting before Add leaves only the new enumerator in the collection.
			this.serialTasks.Reset();
			this.serialTasks.Add(enumerator);
			this.activeEnumerator = this.serialTasks;
		}
	}
}
