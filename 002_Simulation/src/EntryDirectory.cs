/*
 * Loads a catalogue of entries from a service once its dependencies are injected, and then serves
 * lookups by numeric id. The injector sets RequestFactory first and then calls
 * OnDependenciesInjected, which sends the request. The directory is empty until OnEntriesLoaded
 * swaps in the returned dictionary and a snapshot of its keys. Code that needs the data registers
 * through WhenLoaded; these callbacks are either run at once or held until loading finishes.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class EntryDirectory : IInjectionListener
{
	public EntryDirectory()
	{
		// A no-op starting delegate lets OnEntriesLoaded invoke _onLoaded without a null check.
		_onLoaded = () => { };
		_entries = new Dictionary<uint, CachedEntry>();
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		EntryListRequest request = RequestFactory.Create<EntryListRequest>();
		request.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CachedEntry>>(new Action<ReadOnlyDictionary<uint, CachedEntry>>(OnEntriesLoaded), new Action<ServiceBehaviour>(OnEntriesFailed)));
		request.Execute();
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return _requestFactory;
		}
		set
		{
			_requestFactory = value;
		}
	}

	public List<uint> GetKeys()
	{
		// This is null until loading succeeds, because _keys is only set in OnEntriesLoaded.
		return this._keys;
	}

	private void SetKeys(List<uint> value)
	{
		this._keys = value;
	}

	public void WhenLoaded(Action onFinish)
	{
		if (this._loaded)
		{
			onFinish();
		}
		else
		{
			// If loading fails, _loaded stays false, so callbacks queued here never run.
			this._onLoaded += onFinish;
		}
	}

	public bool ContainsEntry(uint id)
	{
		return _entries.ContainsKey(id);
	}

	public uint GetEntryVersion(uint id)
	{
		// The indexer throws KeyNotFoundException for an unknown id; use ContainsEntry or
		// TryGetEntry first.
		return _entries[id].Version;
	}

	public void GetEntryNames(uint id, out string name, out string description)
	{
		CachedEntry entry = _entries[id];
		// A suffix looked up by id is appended to NameKey before translation; the description is
		// returned untranslated.
		name = LocalizedStringLookup.GetInstance().Translate(entry.NameKey + ObfuscatedStrings.GetString(1517128255));
		description = entry.Description;
	}

	internal CachedEntry TryGetEntry(uint id)
	{
		if (_entries.ContainsKey(id))
		{
			return _entries[id];
		}
		return null;
	}

	private void OnEntriesLoaded(ReadOnlyDictionary<uint, CachedEntry> entries)
	{
		this._entries = (IDictionary<uint, CachedEntry>)entries;
		SetKeys(new List<uint>(this._entries.Keys));
		// The flag is set before callbacks run, so a callback that calls WhenLoaded runs its
		// action immediately instead of queueing it.
		this._loaded = true;
		this._onLoaded();
		// The delegate is reset so the callbacks already run are not kept alive or invoked again.
		this._onLoaded = () => { };
	}

	private void OnEntriesFailed(ServiceBehaviour behaviour)
	{
		ErrorReporter2.ShowError(behaviour);
	}

	private bool _loaded;
	private Action _onLoaded;
	private IDictionary<uint, CachedEntry> _entries;
	private IServiceRequestFactory _requestFactory;
	private List<uint> _keys;
}
