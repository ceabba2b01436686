using System;

internal interface GameStateService
{
	void AddChangedListener(Action<uint> listener);

	void RemoveChangedListener(Action<uint> listener);

	void AddSetListener(Action<uint> listener);

	void RemoveSetListener(Action<uint> listener);

	uint GetValue();

	void SetValue(uint value);

	event Action<uint> updatedValue
	{
		add { AddChangedListener(value); }
		remove { RemoveChangedListener(value); }
	}

	void SubscribeIdChanged(Action<uint> listener)
	{
		AddChangedListener(listener);
	}

	void AddPendingClanListener(Action<uint> listener)
	{
		AddChangedListener(listener);
	}

	void RemovePendingClanListener(Action<uint> listener)
	{
		RemoveChangedListener(listener);
	}

	void UpdateValue(uint value)
	{
		SetValue(value);
	}
}
