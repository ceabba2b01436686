using System;

internal interface GameStateService
{
	void AddChangedListener(Action<uint> listener);

	void RemoveChangedListener(Action<uint> listener);

	void AddSetListener(Action<uint> listener);

	void RemoveSetListener(Action<uint> listener);

	uint GetValue();

	bool UpdateValue(uint value);
}
