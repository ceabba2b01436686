using System;

internal interface IClanViewModel
{
	void AddValueChangedListener(Action<int> listener);

	void RemoveValueChangedListener(Action<int> listener);

	void AddRefreshListener(Action listener);

	void RemoveRefreshListener(Action listener);
}
