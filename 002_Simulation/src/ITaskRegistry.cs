/*
 * Tracks registered integer ids and string names side by side. Unregister removes both and always
 * notifies RemovedListener, which starts as a no-op so it needs no null check. The getters return
 * the live collections.
 */
using System;
using System.Collections.Generic;

internal sealed class ITaskRegistry
{
	public Action<int> RemovedListener = delegate(int a)
	{
	};

	private HashSet<int> ids = new HashSet<int>();

	private Dictionary<string, bool> names = new Dictionary<string, bool>();

	public void Register(int a, string b)
	{
		this.ids.Add(a);
		this.names[b] = false;
	}

	public event Action<int> aazt
	{
		add { this.RemovedListener += value; }
		remove { this.RemovedListener -= value; }
	}

	public void Unregister(int a, string b)
	{
		this.ids.Remove(a);
		this.names.Remove(b);
		this.RemovedListener(a);
	}

	public bool Contains(int a)
	{
		return this.ids.Contains(a);
	}

	public ICollection<int> GetIds()
	{
		return this.ids;
	}

	public Dictionary<string, bool> GetNames()
	{
		return this.names;
	}
}
