using System.Collections.Generic;

public class LeftLeaningKeyedRedBlackTree<TKey>
{
	public int Count
	{
		get { return _keys.Count; }
	}

	public TKey MinimumKey
	{
		get
		{
			if (_keys.Count == 0)
				throw new KeyNotFoundException();
			return _keys[0];
		}
	}

	public void Add(TKey key)
	{
		int index = FindFirst(key);
		while (index < _keys.Count && _comparer.Compare(_keys[index], key) == 0)
			index++;
		_keys.Insert(index, key);
	}

	public bool Remove(TKey key)
	{
		int index = FindFirst(key);
		for (int i = index; i < _keys.Count && _comparer.Compare(_keys[i], key) == 0; i++)
		{
			if (EqualityComparer<TKey>.Default.Equals(_keys[i], key))
			{
				_keys.RemoveAt(i);
				return true;
			}
		}

		return false;
	}

	int FindFirst(TKey key)
	{
		int low = 0;
		int high = _keys.Count;
		while (low < high)
		{
			int middle = (low + high) / 2;
			if (_comparer.Compare(_keys[middle], key) < 0)
				low = middle + 1;
			else
				high = middle;
		}

		return low;
	}

	readonly List<TKey> _keys = new List<TKey>();
	readonly Comparer<TKey> _comparer = Comparer<TKey>.Default;
}
